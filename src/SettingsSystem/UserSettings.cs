/*
 * Gives static access to one shared Settings<Keys> store for three settings types. The store is
 * created in the static constructor, and each read or write afterwards is passed straight through
 * to it, either by key or by type.
 */
using System;
using System.Collections.Generic;
using EscapeEngine;

namespace SettingsSystem
{
    public class UserSettings
    {
        public enum Keys
        {
            None,
            GamePacks,
            UserPrefs,
            UserData,
        }

        private static readonly Settings<Keys> _settings;

        static UserSettings()
        {
            var settingsFilesName = "UserSettings";
            var settingsFilesPath = UnityEngine.Application.persistentDataPath + "/" + settingsFilesName;
            // Keys.None has no entry here or in the type map. Each of the other keys uses the same
            // name as its type in typeNameDictionary below.
            var keyPathPairs = new Dictionary<Keys, string>
            {
                { Keys.GamePacks, "PackConfig"},
                { Keys.UserPrefs, "UserPrefs"},
                { Keys.UserData, "UserData"}
            };

            var typeNameDictionary = new Dictionary<Type, string>
            {
                {typeof(GamePacks),"PackConfig"},
                {typeof(UserPrefs), "UserPrefs"},
                {typeof(UserData), "UserData"}
            };

            _settings = new Settings<Keys>(settingsFilesName, settingsFilesPath, keyPathPairs, typeNameDictionary);

            // Each of the three types is read and immediately written back once, when the class is
            // first used, before any caller's Get or Set reaches the store.
            _settings.Set(_settings.Get<GamePacks>());
            _settings.Set(_settings.Get<UserPrefs>());
            _settings.Set(_settings.Get<UserData>());

        }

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
