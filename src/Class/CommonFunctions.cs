/*
 * Looks up localized text in LanguageResource.resx, tests a string for any of several substrings,
 * and lists drive names with the ":\" suffix removed; the three routines work independently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Log4shellScanner.Class
{
    public static class CommonFunctions
    {

        /// <summary>
        /// Reads the whole resx on every call and returns the first entry whose key matches: "en"
        /// uses key as given, any other lang appends "_ge", so lang "de" and key "title" look for
        /// "title_ge"; no match returns an empty string.
        /// </summary>
        public static string GetLanguageTranslation(string lang, string key) 
        {
            string value = "";
            //read all resource values
            List<DictionaryEntry> list = new List<DictionaryEntry>();
            using (System.Resources.ResXResourceReader resxReader = new System.Resources.ResXResourceReader(System.IO.Path.Combine(Environment.CurrentDirectory, "LanguageResource.resx")))
            {
                list = resxReader.Cast<DictionaryEntry>().ToList();
                foreach (var item in list)
                {
                    if (lang == "en") 
                    {
                        if (item.Key.ToString() == key)
                        {
                            value = item.Value.ToString();
                            break;
                        }
                    }
                    else 
                    {
                        if (item.Key.ToString() == key + "_ge")
                        {
                            value = item.Value.ToString();
                            break;
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Case-sensitive ordinal substring test that stops at the first hit; an empty arr yields
        /// false.
        /// </summary>
        public static bool compareText(string[] arr, string text)
        {
            foreach (string item in arr)
            {
                if (text.Contains(item))
                {
                    return true;
                }
            }
            return false;
        }
        static List<string> list = new List<string>();

        public static List<string> ListDrives()
        {
            System.IO.DriveInfo[] allDrives = System.IO.DriveInfo.GetDrives();
            List<string> list = new List<string>();
            foreach (System.IO.DriveInfo d in allDrives)
            {
                 // A name such as "C:\" becomes "C"; names without ":\" pass through unchanged.
                 list.Add(d.Name.Replace(":\\",""));
            }
            return list;
        }
    }
}
