/*
 * Wraps file reads and writes, plus JSON conversion with Newtonsoft.Json, in static helpers that
 * join a directory and a file name with Path.Combine. Several of them swallow failures: readers
 * return an empty string or null, and writers do nothing, so callers cannot tell a missing file
 * from a failed read or write. CreateEmptyFile and CreateAndWrite need the directory to exist, and
 * Write needs the file itself to exist. SerializeToStream checks neither and catches only
 * FileNotFoundException.
 */
using System;
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace JalbeTec.Global.Utilities
{
    /// <summary>
    /// Contains all the utilities related with file  operations
    /// </summary>
    public static class FileIO
    {
        #region File Creation and Writing

        /// <summary>
        /// Creates a Empty File at the Location Specified
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        public static void CreateEmptyFile(string path, string fileName)
        {
            string fullpath = string.Empty;

            try
            {
                // A missing directory is not created; the call simply does nothing.
                if (Directory.Exists(path))
                {
                    fullpath = Path.Combine(path, fileName);
                    // File.Create truncates an existing file to zero length. The using block
                    // disposes the returned stream at once so the handle is not left open.
                    using (File.Create(fullpath)) { }
                }
            }
            catch (Exception)
            {     
            }
        }

        /// <summary>
        /// Writes a content to the file
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="content"></param>
        public static void Write(string path, string fileName, string content)
        {
            string fullpath = Path.Combine(path, fileName);
            // Writes only when the file already exists and content is not null; otherwise nothing
            // happens and no error is raised. An existing file is overwritten in full, and
            // exceptions from the write itself are not caught.
            if (File.Exists(fullpath))
            {
                if (content != null)
                {
                   File.WriteAllText(fullpath,content);
                }
            }
        }

        /// <summary>
        /// Creates a File and Write the content to it
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <param name="content"></param>
        public static void CreateAndWrite(string path, string fileName, string content)
        {
            string fullpath = string.Empty;

            try
            {
                if (Directory.Exists(path))
                {
                    fullpath = Path.Combine(path, fileName);
                    // Any existing file of that name is overwritten.
                    using (FileStream fs = File.Create(fullpath))
                    {
                        // UTF8Encoding(true) affects only the preamble that GetPreamble reports.
                        // GetBytes does not emit it, so no byte-order mark is written.
                        Byte[] text = new UTF8Encoding(true).GetBytes(content);
                        fs.Write(text, 0, text.Length);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region File Read

        /// <summary>
        /// Reads a file and returns a string of file contents
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ReadFileAsString(string path, string fileName)
        {
            string fullpath = Path.Combine(path, fileName);
            try
            {
                string ret = String.Empty; 
                // A missing file and a read failure both give an empty string, the same result as
                // an existing empty file.
                if (File.Exists(fullpath))
                {
                    ret = File.ReadAllText(fullpath);
                }
                return ret;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Reads a file and returns a string of file contents
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public static string ReadFileAsString(string fullName)
        {
            try
            {
                string ret = String.Empty;
                if (File.Exists(fullName))
                {
                    ret = File.ReadAllText(fullName);
                }
                return ret;
            }
            catch
            {
                return String.Empty;
            }
        }

        /// <summary>
        /// Takes file name and directory to read files as a stream
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static Stream ReadFileAsStream(string path, string fileName)
        {
            FileStream ret = null;
            string fullpath = Path.Combine(path, fileName);
            try
            {
                // Returns null for a missing or unopenable file. A stream that does open belongs
                // to the caller, who must dispose it.
                if (File.Exists(fullpath))
                {
                    ret = File.OpenRead(fullpath);
                }
                return ret;
            }
            catch
            {
                return null;
            }
        }

        public static void WriteFile(string path, string fileName)
        {
        }

        #endregion


        public static string SerializeToString<T>(T jsonData) where T : class
        {
            // Null gives an empty string rather than the JSON literal null.
            if (jsonData == null)
            {
                return string.Empty;
            }

            return Newtonsoft.Json.JsonConvert.SerializeObject(jsonData);
        }

        public static void SerializeToStream<T>(T jsonData,string path, string fileName) where T : class
        {
            string fullpath = Path.Combine(path, fileName);

            try
            {
                // StreamWriter creates or overwrites the file. A missing directory raises
                // DirectoryNotFoundException, which this catch does not handle.
                using (StreamWriter sw = new StreamWriter(fullpath))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    serializer.Serialize(writer, jsonData);
                }
            }
            catch (FileNotFoundException)
            {
            }
        }

        public static T DeserializeWithString<T>(string jsonString) where T : class
        {
            // Malformed JSON throws from here, unlike DeserializeWithStream, which returns null.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(jsonString);
        }

        public static T DeserializeWithStream<T>(Stream jsonStream) where T : class
        {
            // A null or unreadable stream, or any deserialization error, gives null, which cannot
            // be told apart from JSON whose content is null. Disposing the StreamReader also
            // closes the stream that was passed in.
            if (jsonStream == null || !jsonStream.CanRead)
            {
                return null;
            }
            try
            {
                T Response;
                using (var sr = new StreamReader(jsonStream))
                using (var reader = new JsonTextReader(sr))
                {
                    var serializer = new JsonSerializer();
                    Response = serializer.Deserialize<T>(reader);
                }

                return Response;
            }
            catch
            {
                return null;
            }


        }



    }
}
