using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Xml;
using UnityEngine;

namespace CustomPromotion
{
    /// <summary>
    /// Hands out the default features and, after Init, fetches the promotion XML and images in the
    /// background; the results are saved and announced on the game's main loop.
    /// </summary>
    public static class PromotionManager
    {
        public static event Action<FeatureInfo> OnReceivedMainFeatureInfoEvent;
        public static event Action<FeatureInfo> OnReceivedMoreGamesFirstFeatureInfoEvent;
        public static event Action<FeatureInfo> OnReceivedMoreGamesSecondFeatureInfoEvent;

        private static readonly FeatureType[] _types = { FeatureType.MainMenuFeature, FeatureType.MoreGamesFirstFeature, FeatureType.MoreGamesSecondFeature };
        private static readonly ConcurrentQueue<Action> _mainLoopActions = new ConcurrentQueue<Action>();
        private static Runner _runner;

        public static FeatureInfo GetDefaultInfoForFeature(FeatureType type)
        {
            var info = new FeatureInfo();
            info.LoadDefaultParamethers(type);
            return info;
        }

        /// <summary>
        /// Returns at once; a failed fetch only logs a warning, so the defaults stay in use.
        /// </summary>
        public static void Init()
        {
            if (_runner == null)
            {
                var go = new GameObject("PromotionManager");
                UnityEngine.Object.DontDestroyOnLoad(go);
                _runner = go.AddComponent<Runner>();
            }

            var url = SettingsSystem.ApplicationSettings.Get<EscapeEngine.CustomPromotionSettings>().XmlURL;
            var worker = new Thread(() => Fetch(url));
            worker.IsBackground = true;
            worker.Start();
        }

        private static void Fetch(string url)
        {
            try
            {
                using (var client = new HttpClient())
                {
                    var text = new StreamReader(new MemoryStream(Get(client, url))).ReadToEnd();
                    var info = Utilities.GetDictionaryFromXml(text);
                    var features = new FeatureInfo[_types.Length];
                    var images = new byte[_types.Length][];
                    for (int i = 0; i < _types.Length; i++)
                    {
                        features[i] = new FeatureInfo();
                        features[i].SetInfoForType(_types[i], info);
                        images[i] = Get(client, features[i].ImageUrl);
                    }
                    _mainLoopActions.Enqueue(() => Apply(text, features, images));
                }
            }
            catch (Exception e)
            {
                Utilities.Warning("promotion not loaded: " + e.Message);
            }
        }

        /// <summary>
        /// Throws for an answer other than success, as for a failed connection.
        /// </summary>
        private static byte[] Get(HttpClient client, string url)
        {
            using (var response = client.Send(new HttpRequestMessage(HttpMethod.Get, url)))
            {
                response.EnsureSuccessStatusCode();
                var bytes = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        /// <summary>
        /// Textures are made on the main loop. The images are saved before the XML, because a
        /// saved XML makes FeatureInfo read the saved images too.
        /// </summary>
        private static void Apply(string text, FeatureInfo[] features, byte[][] images)
        {
            for (int i = 0; i < _types.Length; i++)
            {
                features[i].Image = new Texture2D(4, 4);
                features[i].Image.LoadImage(images[i]);
                features[i].SaveImage(_types[i], features[i].Image);
            }

            var xml = new XmlDocument();
            xml.LoadXml(text);
            if (xml.FirstChild is XmlDeclaration)
                xml.RemoveChild(xml.FirstChild);
            // A utf-8 declaration makes Save write the byte order mark that FeatureInfo drops.
            xml.PrependChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
            Utilities.SaveXml(xml, Path.Combine(Application.persistentDataPath, Constants.XmlFileName));

            if (OnReceivedMainFeatureInfoEvent != null)
                OnReceivedMainFeatureInfoEvent(features[0]);
            if (OnReceivedMoreGamesFirstFeatureInfoEvent != null)
                OnReceivedMoreGamesFirstFeatureInfoEvent(features[1]);
            if (OnReceivedMoreGamesSecondFeatureInfoEvent != null)
                OnReceivedMoreGamesSecondFeatureInfoEvent(features[2]);
        }

        private class Runner : MonoBehaviour
        {
            void Update()
            {
                Action action;
                while (_mainLoopActions.TryDequeue(out action))
                    action();
            }
        }
    }
}
