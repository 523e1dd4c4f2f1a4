using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Texts in the current language and the file templates, read from the resources embedded in
    /// the add-in (the files of res, each under its bare file name).
    /// </summary>
    public class f_string_files
    {
        /// <summary>
        /// Returns text number sNumber in f_glob.mLanguage, or "" when it is missing. The texts
        /// are loaded into f_glob.mDict from "strings_" + language + ".txt" (one "N=text" line
        /// per number) whenever the dictionary is empty, so clearing it reloads the language.
        /// </summary>
        public static string get(int sNumber)
        {
            try
            {
                if (f_glob.mDict.Count == 0)
                {
                    string sText = readResource("strings_" + f_glob.mLanguage + ".txt");
                    string[] sLines = sText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < sLines.Length; i++)
                    {
                        int pos = sLines[i].IndexOf('=');
                        if (pos < 1) continue;
                        f_glob.mDict[sLines[i].Substring(0, pos).Trim()] = sLines[i].Substring(pos + 1);
                    }
                }

                string val;
                if (f_glob.mDict.TryGetValue(sNumber.ToString(), out val)) return val;
                return "";
            }
            catch
            {
                // No log here: insertLog itself calls get.
                return "";
            }
        }

        public static string getTTKGPFile()
        {
            return readResource("ttkgp.txt");
        }

        public static string getRasterFile()
        {
            return readResource("raster.txt");
        }

        public static string getPolygonFile()
        {
            return readResource("polygon.ini").Replace("CodePage=", "CodePage=" + f_glob.mCodePage);
        }

        public static string getLineFile()
        {
            return readResource("line.ini").Replace("CodePage=", "CodePage=" + f_glob.mCodePage);
        }

        public static string getPointFile()
        {
            return readResource("point.ini").Replace("CodePage=", "CodePage=" + f_glob.mCodePage);
        }

        /// <summary>
        /// Returns the UTF-8 text of an embedded resource, or "" when it cannot be read.
        /// </summary>
        private static string readResource(string sName)
        {
            try
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sName))
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch
            {
                return "";
            }
        }
    }
}
