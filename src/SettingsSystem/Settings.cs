/*
 * Stores typed settings as XML files and caches each loaded object in memory, keyed by an enum
 * value or, for the enum's default value, by the data's type. A Get that misses the cache loads
 * the file from the current directory; if that file is absent, a bundled default from Resources is
 * first copied there. Set updates the cache and rewrites the file. File names come from the two
 * maps given to the constructor, else from enum and type names.
 */
using System;

using UnityEngine;

using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text;

namespace SettingsSystem
{
    /// <summary>
    /// For contained data types used key enum of K type with IConvertible
    /// </summary>
    /// <typeparam name="K">Key for contained data</typeparam>
    internal class Settings<K> where K : struct, IConvertible
    {
        private bool isInited = false;

        protected string defaultSettingsDirectory = string.Empty;
        protected string currentSettingsDirectory = string.Empty;

		/// <summary>
		/// Maps enum keys to file base names without extension; keys not in it use the enum
		/// member's name.
		/// </summary>
		protected Dictionary<K, string> keyEnumFileName;
		/// <summary>
		/// Maps types of keyless data to file base names; other types use the full type name
		/// followed by the default key's enum name.
		/// </summary>
		protected Dictionary<Type, string> keyNoneFileName;

		private Dictionary<Type, object> noneKeyDictionary;

		private Dictionary<K, object> dataDictionary;

        private const string fileExtension = "xml";

		public Settings(string defaultSettingsDirectory, string currentSettingsDirectory, Dictionary<K, string> keyEnumFileName, Dictionary<Type, string> keyNoneFileName)
        {
            this.defaultSettingsDirectory = defaultSettingsDirectory;
            this.currentSettingsDirectory = currentSettingsDirectory;
			this.keyEnumFileName = keyEnumFileName;
			this.keyNoneFileName = keyNoneFileName;
        }
		
		public T Get<T>(K key)
		{
			return GetFromDictionary<T>(key);
		}

		//special key for data without key.
		public T Get<T>()
		{
			// default(K) marks keyless data, so a real key equal to the enum's zero value is also
			// stored by type rather than by key.
			return GetFromDictionary<T>(default(K));
		}
        
        public void Set<T>(K key, T data)
        {
			SaveToDictionary<T>(key, data);
            SaveToFile<T>(key, data);
        }

		//special key for data without key.
		public void Set<T>(T data)
		{
			SaveToDictionary<T>(default(K), data);
			SaveToFile<T>(default(K), data);
		}

        private bool TryLoadData<T>(K key)
        {
            string fileName = null;
			string filePath = null;
			if (key.Equals(default(K)))
			{
				fileName = GetFileNameByType<T>(key);
			}
			else
			{
				fileName = GetFileNameByKey(key);
			}
			filePath = Path.Combine(currentSettingsDirectory, fileName);
            if (!File.Exists(filePath))
            {
                // Resources.Load takes paths without extensions, so e.g. file A.xml is looked up
                // as the default directory plus "/A".
                TextAsset data = (TextAsset)Resources.Load(defaultSettingsDirectory + "/" + Path.GetFileNameWithoutExtension(fileName), typeof(TextAsset));

                if (data == null)
                {
                    return false;
                }

                if (!Directory.Exists(currentSettingsDirectory))
                {
                    Directory.CreateDirectory(currentSettingsDirectory);
                }

                try
                {
                    // The bundled text is copied to disk before reading, so later loads and Set
                    // calls work on this copy rather than the bundled asset.
                    using (StreamWriter writer = new StreamWriter(filePath, false, Encoding.UTF8))
                    {
                        writer.Write(data.text);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    return false;
                }
                finally
                {
                    // The asset is unloaded whether the write succeeded or not.
                    Resources.UnloadAsset(data);
                }
            }

            try
            {
                 using (FileStream fileStream = new FileStream(filePath, FileMode.Open))
                 {
                     using (StreamReader reader = new StreamReader(fileStream, Encoding.UTF8))
                     {
                        XmlSerializer serializer = new XmlSerializer(typeof(T));

                        T data = (T)serializer.Deserialize(reader);

						SaveToDictionary<T>(key, data);
                     }
                 }
            }
            catch (Exception e)
            {
                // Read or deserialization failures are logged and reported as false, which
                // GetFromDictionary turns into a KeyNotFoundException.
                Debug.LogException(e);
                return false;
            }
            return true;
        } 

		private T GetFromDictionary<T>(K key)
        { 
			if (key.Equals(default(K)))
			{
				// Since && binds tighter than ||, while isInited is false a cache not yet created
				// goes straight to loading; otherwise a load happens only when this type is not
				// cached.
				if (!isInited && noneKeyDictionary == null || !noneKeyDictionary.ContainsKey(typeof(T)))
				{
					if (!TryLoadData<T>(key))
					{
						throw new System.Collections.Generic.KeyNotFoundException(string.Format("For key {0} and type {1} data not found", key.ToString(), typeof(T).ToString()));
					}
				}
				return (T)noneKeyDictionary[typeof(T)];
			}
			else
			{
				if (!isInited && dataDictionary == null || !dataDictionary.ContainsKey(key))
				{
					if (!TryLoadData<T>(key))
					{
						throw new System.Collections.Generic.KeyNotFoundException(string.Format("For key {0} and type {1} data not found", key.ToString(), typeof(T).ToString()));
					}
				}
				return (T)dataDictionary[key];
			} 
        }

        private void SaveToDictionary<T>(K key, T data)
        {
			if (key.Equals(default(K)))
			{
				if (noneKeyDictionary == null)
				{
					noneKeyDictionary = new Dictionary<Type, object>();
				}

				// Keyless data is stored under its runtime type, so null data throws
				// NullReferenceException here.
				noneKeyDictionary[data.GetType()] = data;
			}
			else
			{
				if (dataDictionary == null)
				{
					dataDictionary = new Dictionary<K, object>();
				}

				// A second Set with the same key replaces the cached object.
				dataDictionary[key] = data;
			}
        }

        private void SaveToFile<T>(K key, T data)
        {
            // Set can run before any Get has created the directory, so it is made here too.
            if (!Directory.Exists(currentSettingsDirectory))
            {
                Directory.CreateDirectory(currentSettingsDirectory);
            }

			string fileName = null;

			if (key.Equals(default(K)))
			{
				fileName = GetFileNameByType<T>(key);
			}
			else
			{
				fileName = GetFileNameByKey(key);
			}

			// FileMode.Create truncates an existing file, so each Set rewrites the whole file with
			// the new object's XML.
			using (FileStream fileStream = new FileStream(Path.Combine(currentSettingsDirectory, fileName), FileMode.Create))
            {
                using (StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));

                    serializer.Serialize(writer, data);
                }
            }
        }

        private string GetFileNameByType<T>(K key)
        {
			Type type = typeof(T);
			if (keyNoneFileName.ContainsKey(type))
			{
				return keyNoneFileName[type] + "." + fileExtension;
			}
			// Example: a type Game.Config with a default enum member None gives
			// "Game.ConfigNone.xml", since ToString includes the namespace.
			return type.ToString() + Enum.GetName(typeof(K), key) + "." + fileExtension;
        }

        private string GetFileNameByKey(K key)
        {
			if (keyEnumFileName.ContainsKey(key))
			{
				return keyEnumFileName[key] + "." + fileExtension;
			}
			// Example: a key member Audio without a map entry gives "Audio.xml".
			return Enum.GetName(typeof(K), key) + "." + fileExtension;

        }
    }
}
