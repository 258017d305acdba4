/*
 * Walks the given folders, or the drive names from CommonFunctions.ListDrives when none are given,
 * and sorts files by name. A name holding any entry of the built-in release list counts as a
 * vulnerability; otherwise a name holding "log4j" counts as a possible one. Main loads the
 * settings, may switch the language, builds the list and labels, then calls Scan for each root.
 * Scan recurses and updates the static counters, which Main copies into Global as text and prints
 * as a translated report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Log4shellScanner.Class;

namespace Log4shellScanner
{
    static class Program
    {
        /// <summary>
        /// Running totals shared by Main and the recursive Scan; Main zeroes them before the walk
        /// and reads them only after every root is done.
        /// </summary>
        static int files, directories, vf, pvf;
        static string[] vulnerabilities;
        /// <summary>
        /// compareText takes an array, so the single fallback pattern is wrapped in one.
        /// </summary>
        static readonly string[] log4j = { "log4j" };
        static string vfLabel, pvfLabel;

        /// <summary>
        /// mono Log4shellScanner.exe [--language VALUE] [DRIVE_OR_FOLDER ...]
        /// </summary>
        static void Main(string[] args)
        {
            XmlFunctions.LoadXmlValues();
            int first = 0;
            // The option is honoured only as the first argument and only with a value;
            // "--language" alone leaves first at 0 and is treated as a folder to scan.
            if (args.Length >= 2 && args[0] == "--language")
            {
                // saves the language in configuration.xml and reloads it
                XmlFunctions.SetxmlValues("language", args[1]);
                first = 2;
            }

            // log4j-core releases hit by CVE-2021-44228 and CVE-2021-45105; the ".jar" ending keeps
            // "log4j-core-2.1" from matching 2.17.1
            Global.vulnerabilityList = new List<string> { "log4j-core-2.0-" };
            foreach (string version in ("2.0 2.0.1 2.0.2 2.1 2.2 2.3 2.4 2.4.1 2.5 2.6 2.6.1 2.6.2 2.7 2.8 2.8.1 2.8.2 2.9.0 2.9.1 " +
                "2.10.0 2.11.0 2.11.1 2.11.2 2.12.0 2.12.1 2.12.2 2.13.0 2.13.1 2.13.2 2.13.3 2.14.0 2.14.1 2.15.0 2.16.0").Split(' '))
            {
                Global.vulnerabilityList.Add("log4j-core-" + version + ".jar");
            }
            vulnerabilities = Global.vulnerabilityList.ToArray();
            // The labels are looked up after the optional language change above, so the per-file
            // lines follow the new language.
            vfLabel = CommonFunctions.GetLanguageTranslation(Global._language, "VulnerabilityFound");
            pvfLabel = CommonFunctions.GetLanguageTranslation(Global._language, "PVFound");

            // Example: {"--language", "en", "/tmp"} gives first 2 and GetRange(2, 1), so only
            // "/tmp" is scanned.
            List<string> drives = args.Length > first ? new List<string>(args).GetRange(first, args.Length - first) : CommonFunctions.ListDrives();
            files = directories = vf = pvf = 0;
            Global._StartTime = DateTime.Now.ToString();
            Stopwatch watch = Stopwatch.StartNew();
            foreach (string drive in drives)
            {
                // ListDrives turns "C:\" into "C"; a rooted name, such as Mono's "/", is walked as it is
                Scan(Path.IsPathRooted(drive) ? drive : drive + ":\\");
            }

            // The names are joined as given, without the suffix added for the walk, e.g. "C, D".
            Global._drivesScanned = string.Join(", ", drives);
            Global._duration = watch.Elapsed.ToString();
            Global._scannedfiles = files.ToString();
            Global._scanneddirectories = directories.ToString();
            Global._vf = vf.ToString();
            Global._pvf = pvf.ToString();
            Global._status = CommonFunctions.GetLanguageTranslation(Global._language, "Completed");

            // Each row pairs a translation key with its value, and the rows print in this order.
            string[,] report = {
                { "drives2scan", Global._drivesScanned }, { "StartTime", Global._StartTime }, { "Duration", Global._duration },
                { "FilesScanned", Global._scannedfiles }, { "DirScanned", Global._scanneddirectories },
                { "VulnerabilityFound", Global._vf }, { "PVFound", Global._pvf }, { "Stopstatus", Global._status } };
            for (int i = 0; i < report.GetLength(0); i++)
            {
                Console.WriteLine(CommonFunctions.GetLanguageTranslation(Global._language, report[i, 0]) + ": " + report[i, 1]);
            }
        }

        /// <summary>
        /// Depth-first walk; a folder adds to the directory count only once its listing succeeds,
        /// so a missing root adds nothing.
        /// </summary>
        static void Scan(string folder)
        {
            // a folder that can't be read, has vanished or doesn't exist is passed over
            FileSystemInfo[] entries;
            try
            {
                entries = new DirectoryInfo(folder).GetFileSystemInfos();
            }
            catch (Exception)
            {
                return;
            }
            directories++;
            foreach (FileSystemInfo entry in entries)
            {
                // A failure on one entry, such as reading its attributes, skips just that entry
                // and the walk goes on.
                try
                {
                    if (entry is DirectoryInfo)
                    {
                        // links are not entered, or "/" loops through /proc
                        if ((entry.Attributes & FileAttributes.ReparsePoint) == 0)
                        {
                            Scan(entry.FullName);
                        }
                    }
                    else
                    {
                        files++;
                        // The release list is tried first, and the else keeps each file in at most
                        // one count: "log4j-core-2.14.1.jar" counts as found,
                        // "log4j-core-2.17.1.jar" only as possible.
                        if (CommonFunctions.compareText(vulnerabilities, entry.Name))
                        {
                            vf++;
                            Console.WriteLine(vfLabel + ": " + entry.FullName);
                        }
                        else if (CommonFunctions.compareText(log4j, entry.Name))
                        {
                            pvf++;
                            Console.WriteLine(pvfLabel + ": " + entry.FullName);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
