/*
 * Wraps System.IO calls for reading and writing whole text files. Errors are logged through
 * Unity's Debug and not rethrown: a failed write returns false and a failed read returns null. The
 * IgnoreSuffix variants resolve a path given without its extension by trying ConfigFileExt in
 * order and using the first file that exists.
 */
using System;
using System.IO;
using UnityEngine;

namespace Dravinix
{
    public class TextFileHelper
    {
        /// <summary>
        /// Returns true only when the writer and stream closed without error.
        /// </summary>
        public static bool SaveTextToFile(string _filePath, string _text)
        {
            bool flag = false;
            FileStream stream = null;
            TextWriter writer = null;
            try
            {
                stream = File.Open(_filePath, FileMode.OpenOrCreate);
                // Truncates the existing file so that a shorter new text leaves none of the old
                // content behind.
                stream.SetLength(0L);
                writer = new StreamWriter(stream);
                writer.Write(_text);
                if (writer != null)
                {
                    // The writer is closed first so its buffered text is flushed into the stream
                    // before the stream closes.
                    writer.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
                flag = true;
            }
            catch (Exception exception)
            {
                Debug.Log(exception);
                Debug.LogError("SaveTextToFile ERROR:" + _filePath);
                if (writer != null)
                {
                    writer.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return flag;
        }

        /// <summary>
        /// FileMode.OpenOrCreate creates a missing file, so reading a path that does not exist
        /// returns an empty string and leaves an empty file. Null comes back only when an exception
        /// occurs.
        /// </summary>
        public static string ReadTextFromFile(string _filePath)
        {
            string str = null;
            FileStream stream = null;
            TextReader reader = null;
            try
            {
                stream = File.Open(_filePath, FileMode.OpenOrCreate);
                reader = new StreamReader(stream);
                str = reader.ReadToEnd();
                if (reader != null)
                {
                    reader.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            catch (Exception exception)
            {
                Debug.Log(exception);
                Debug.LogError("ReadTextToFile ERROR:" + _filePath);
                if (reader != null)
                {
                    reader.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return str;
        }

        /// <summary>
        /// Returns null when no candidate path exists or reading fails. Files that do not exist are
        /// never created here, because a path is opened only after File.Exists confirms it.
        /// </summary>
        public static string ReadTextFromFileIgnoreSuffix(string _filePath)
        {
            string str = null;
            FileStream stream = null;
            TextReader reader = null;
            try
            {
                string[] configFileExt = ConfigFileExt;
                foreach (string ext in configFileExt)
                {
                    string path = _filePath + ext;
                    if (File.Exists(path))
                    {
                        stream = File.Open(path, FileMode.OpenOrCreate);
                        break;
                    }
                }
                if (stream != null)
                {
                    reader = new StreamReader(stream);
                    str = reader.ReadToEnd();
                }
                if (reader != null)
                {
                    reader.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
                if (reader != null)
                {
                    reader.Close();
                }
                if (stream != null)
                {
                    stream.Close();
                }
            }
            return str;
        }

        public static bool IsFileExist(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Uses the same extension order as ReadTextFromFileIgnoreSuffix, so a true result means
        /// that method has a file to open.
        /// </summary>
        public static bool IsFileExistIgnoreSuffix(string filePath)
        {
            bool flag = false;
            foreach (string str in ConfigFileExt)
            {
                string path = filePath + str;
                if (File.Exists(path))
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// The order sets the priority: name.txt wins over name.xml, then name.json, then the bare
        /// path.
        /// </summary>
        private static readonly string[] ConfigFileExt = new string[] { ".txt", ".xml", ".json", string.Empty };
    }
}
