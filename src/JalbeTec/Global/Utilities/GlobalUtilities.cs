/*
 * Static helpers for JSON conversion, path joining, string building and file access, both on disk
 * and in Unity's Resources folders. Only CreateAndWriteFile catches exceptions; it reports failure
 * by logging the message and returning false.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;

namespace JalbeTec.Global.Utilities
{
    public static class GlobalUtilities
    {
        #region Json String

        /// <summary>
        /// This will Convert a json string to 
        /// array of strings.
        /// </summary>
        /// <param name="jsonString">jsonstring</param>
        /// <returns></returns>
        public static List<string> StringToJsonList(string jsonString)
        {
            return JsonConvert.DeserializeObject<List<string>>(jsonString);
        }

        /// <summary>
        /// Purpose:This will Combine to string and give combined path
        /// </summary>
        /// <param name="path1"></param>
        /// <param name="path2"></param>
        /// <returns></returns>
        public static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// This will Convert a json string to 
        /// generic types.
        /// </summary>
        /// <typeparam name="T">generic model name</typeparam>
        /// <param name="jsonString">jsonstring</param>
        /// <returns></returns>
        public static T StringToJsonGenericModel<T>(string jsonString)
        {
            return JsonConvert.DeserializeObject<T>(jsonString);
        }
        #endregion

        /// <summary>
        /// Concatenates two strings, so "a" and "b" give "ab". The one-argument overload instead
        /// returns the builder itself for further appends.
        /// </summary>
        public static string StringBuilder(string str1, string str2)
        {
            StringBuilder stringBuilder = new StringBuilder(str1);
            stringBuilder.Append(str2);
            return stringBuilder.ToString();
        }

        public static StringBuilder StringBuilder(string str)
        {
            return new StringBuilder(str);
        }

        public static string ReadFileFromLocal(string fullPath)
        {

            // A missing file gives an empty string, the same as an existing empty file.
            if (File.Exists(fullPath))
            {
                return File.ReadAllText(fullPath);
            }

            return string.Empty;
        }

        public static Stream ReadFileToStream(string fullPath)
        {
            if (File.Exists(fullPath))
            {

                // The caller owns the returned stream and must dispose it; null means the file
                // does not exist.
                return File.OpenRead(fullPath);
            }
            return null;
        }

        public static string ReadFileFromResources(string fullPath)
        {
            // The path is relative to a Resources folder and has no extension. Resources.Load
            // returns null for a missing asset, so reading .text then throws
            // NullReferenceException.
            return Resources.Load<TextAsset>(fullPath).text;
        }

        public static Dictionary<string, string> ReadFilesFromResources(string fullPath)
        {

            TextAsset[] textAssets = Resources.LoadAll<TextAsset>(fullPath);
            // An empty or missing folder gives null rather than an empty dictionary. Keys are
            // asset names, so two assets with the same name make Add throw ArgumentException.
            if (textAssets.Length <= 0) return null;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            for (int i = 0; i < textAssets.Length; i++)
            {
                dic.Add(textAssets[i].name, textAssets[i].text);
            }

            return dic;
        }

        public static bool CreateAndWriteFile(string path, string content)
        {

            try
            {
                // Creates or overwrites the file. Returning inside the using still disposes the
                // stream first, so true comes back only after the bytes are written and the file
                // is closed.
                using (FileStream fs = File.Create(path))
                {
                    Byte[] text = new UTF8Encoding(true).GetBytes(content);
                    fs.Write(text, 0, text.Length);
                    return true;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }

            return false;
        }

		public static T Deserialize<T>(Stream jsonStream) where T:class
		{
			// An unreadable stream is only logged. Execution continues, and the StreamReader
			// constructor then throws ArgumentException.
			if (!jsonStream.CanRead)
			{
				Debug.Log("Cant read");
			}
				T Response;
				using (var sr = new StreamReader(jsonStream))
				using (var reader = new JsonTextReader(sr))
				{
					var serializer = new JsonSerializer();
					Response = serializer.Deserialize<T>(reader);
				}

				return Response;


		}


    }
}
