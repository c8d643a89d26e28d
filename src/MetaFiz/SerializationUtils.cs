/*
 * Storage and serialization helpers. They cache the internal data path, load text files from
 * Resources, and convert objects to and from base64 strings with protobuf-net, logging failures
 * instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using ProtoBuf;
using UnityEngine;

namespace MetaFiz
{
    public static class SerializationUtils
    {
        private static string _persistentPath = string.Empty;

        /// <summary>
        /// Caches the first non-empty path; while the lookup returns empty, every call queries it
        /// again.
        /// </summary>
        public static string GetInternalStoragePath()
        {
            if (string.IsNullOrEmpty(_persistentPath))
                _persistentPath =  GoogleAnalytics.GetInternalDataPath();

            return _persistentPath;
        }

        public static TextAsset GetFileAsTextAsset(string path)
        {
            // Remove the file extension from the path.
            var extensionIndex = path.LastIndexOf(".");
            // Resources.Load expects no extension, so everything from the last dot on is cut:
            // "Meta/metaStyles.xml" becomes "Meta/metaStyles".
            if (extensionIndex != -1)
                path = path.Substring(0, extensionIndex);

            // Load the file from the Resources folder.
            return Resources.Load(path, typeof(TextAsset)) as TextAsset;
        }

        public static string GetPlatformSpecificPrefix()
        {
            return "Meta/";
        }

        /// <summary>
        /// On any exception the error is logged and an empty string is returned.
        /// </summary>
        public static string SerializeToBase64String<T>(T obj)
        {
            try
            {
                var inStream = new MemoryStream();
                Serializer.Serialize(inStream, obj);
                return Convert.ToBase64String(inStream.ToArray());
            }
            catch (Exception e)
            {
                Talbedex.Log.Error(e);
            }

            return string.Empty;
        }

        /// <summary>
        /// On failure the error is logged and deserializedObj keeps the value it had on entry.
        /// </summary>
        public static void DeserializeFromBase64String<T>(string s, ref T deserializedObj)
        {
            try
            {
                var inStream = new MemoryStream(Convert.FromBase64String(s));
                deserializedObj = Serializer.Deserialize<T>(inStream);

            }
            catch (Exception e)
            {
                Talbedex.Log.Error(e);
            }
        }

    }
}
