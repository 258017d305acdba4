/*
 * Holds process-wide settings and scan results as static properties shared across the program; the
 * static constructor fixes the configuration path before first use.
 */
using System;
using System.Collections.Generic;

namespace Log4shellScanner.Class
{
    static class Global
    {
        static Global()
        {
            // The empty middle segment adds nothing, giving <working directory>/configuration.xml.
            _xmlpath = System.IO.Path.Combine(Environment.CurrentDirectory, "", "configuration.xml");
        }
        /// <summary>
        /// Set by XmlFunctions.LoadXmlValues; null until then.
        /// </summary>
        public static string _language { get; set; }

        public static string _xmlpath { get; set; }

        public static List<string> vulnerabilityList { get; set; }

        public static string _scannedfiles { get; set; }

        public static string _scanneddirectories { get; set; }

        public static string _vf { get; set; }

        public static string _pvf { get; set; }

        public static string _duration { get; set; }

        public static string _status { get; set; }

        public static string _drivesScanned { get; set; }

        public static string _StartTime { get; set; }

    }
}
