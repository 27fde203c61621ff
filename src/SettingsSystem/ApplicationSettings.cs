/*
 * Offers a static facade over one Settings<Keys> store of application configuration sections. Each
 * section is tied to a Keys value and to an EscapeEngine settings type through a shared file name.
 * The static constructor builds the store once and reads every section right away, and the Get and
 * Set overloads pass their calls through to it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SettingsSystem
{
    public class ApplicationSettings
    {
        private static Settings<Keys> _settings;
        
        static ApplicationSettings()
        {
            string settingsFilesName = "ApplicationSettings" ;
            string folderPath = Application.persistentDataPath + "/ApplicationSettings";
            // Each section name here must match its name in the type map below, and each needs a
            // Keys member.
            Dictionary<Keys, string> filePathsAndKeys = new Dictionary<Keys, string>
            {
                {Keys.PurchaseSettigs, "PurchaseSettigs"},
				{Keys.AdsSettings, "AdsSettings"},
				{Keys.YouTubeSettings, "YouTubeSettings"},
				{Keys.RateMeSettings, "RateMeSettings"},
				{Keys.CustomPromotionSettings, "CustomPromotionSettings"},
				{Keys.WalkthroughLinks, "WalkthroughLinks"},
				{Keys.FacebookSettings, "FacebookSettings"},
				{Keys.FontConfig, "FontConfig"},
            };
            Dictionary<Type, string> filePathsAndTypeNames = new Dictionary<Type, string>
            {
                {typeof(EscapeEngine.PurchaseSettigs), "PurchaseSettigs"},
				{typeof(EscapeEngine.AdsSettings), "AdsSettings"},
				{typeof(EscapeEngine.YouTubeSettings), "YouTubeSettings"},
				{typeof(EscapeEngine.RateMeSettings), "RateMeSettings"},
				{typeof(EscapeEngine.CustomPromotionSettings), "CustomPromotionSettings"},
				{typeof(EscapeEngine.WalkthroughLinks), "WalkthroughLinks"},
				{typeof(EscapeEngine.FacebookSettings), "FacebookSettings"},
				{typeof(EscapeEngine.FontConfig), "FontConfig"},
            };
            _settings = new Settings<Keys>(settingsFilesName, folderPath, filePathsAndKeys, filePathsAndTypeNames);
            
            //Auto inits
            _settings.Get<EscapeEngine.PurchaseSettigs>();
			_settings.Get<EscapeEngine.AdsSettings>();
			// YouTubeSettings is the only section that is read and then passed straight back
			// through Set during initialization.
			var youTubeSettings = _settings.Get<EscapeEngine.YouTubeSettings>();
			_settings.Set<EscapeEngine.YouTubeSettings>(youTubeSettings);
			_settings.Get<EscapeEngine.RateMeSettings>();
			_settings.Get<EscapeEngine.CustomPromotionSettings>();
			_settings.Get<EscapeEngine.WalkthroughLinks>();
			_settings.Get<EscapeEngine.FontConfig>();
			_settings.Get<EscapeEngine.FacebookSettings>();
        }

        public enum Keys
        {
            /// <summary>
            /// None has no entry in either map.
            /// </summary>
            None,
	PurchaseSettigs,
			AdsSettings,
			YouTubeSettings,
			RateMeSettings,
			CustomPromotionSettings,
			WalkthroughLinks,
			FacebookSettings,
			FontConfig,
        }

        /// <summary>
        /// The overloads that take a key pick a section by enum value, and the ones without a key
        /// leave the choice to the type T.
        /// </summary>
        public static T Get<T>(Keys key)
        {
            return _settings.Get<T>(key);
        }

        public static T Get<T>()
        {
            return _settings.Get<T>();
        }

        public static void Set<T>(Keys key, T data)
        {
            _settings.Set(key, data);
        }

        public static void Set<T>(T data)
        {
            _settings.Set(data);
        }
    }
}
