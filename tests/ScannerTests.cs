/*
 * Checks the translation lookup, saving and loading of the language setting, name matching, drive
 * listing and a whole scan through the program's entry point. Tests that touch the settings file
 * point Global._xmlpath at a temporary copy of configuration.xml and restore the path afterwards,
 * so the shipped file is left alone.
 */
using System;
using System.IO;
using System.Xml;
using Log4shellScanner.Class;
using Xunit;

namespace Log4shellScanner.Tests
{
    // Global and the console are static: these tests run one after another in one class
    public class ScannerTests
    {
        [Fact]
        public void TranslationReadsThePlainKeyForEnAndTheGeKeyOtherwise()
        {
            Assert.Equal("Files Scanned", CommonFunctions.GetLanguageTranslation("en", "FilesScanned"));
            Assert.Equal("Dateien gescannt", CommonFunctions.GetLanguageTranslation("ge", "FilesScanned"));
            // The language code is compared case-sensitively: "EN" is not "en", so the German text
            // comes back.
            Assert.Equal("Gefährdet", CommonFunctions.GetLanguageTranslation("EN", "VulnerabilityFound"));
            // An unknown key gives an empty string rather than an error.
            Assert.Equal("", CommonFunctions.GetLanguageTranslation("en", "noSuchKey"));
        }

        [Fact]
        public void LanguageIsSavedInTheFileAndAMissingFileLeavesItAsItWas()
        {
            string saved = Global._xmlpath;
            Global._xmlpath = Path.GetTempFileName();
            try
            {
                File.Copy("configuration.xml", Global._xmlpath, true);
                XmlFunctions.SetxmlValues("language", "ge");
                Assert.Equal("ge", Global._language);
                XmlDocument doc = new XmlDocument();
                doc.Load(Global._xmlpath);
                Assert.Equal("ge", doc.GetElementsByTagName("language")[0].InnerText);

                // With the file gone, loading keeps the language already held instead of falling
                // back to another.
                File.Delete(Global._xmlpath);
                XmlFunctions.LoadXmlValues();
                Assert.Equal("ge", Global._language);
            }
            finally
            {
                // The file may already be deleted above; File.Delete does not throw for a missing
                // file.
                File.Delete(Global._xmlpath);
                Global._xmlpath = saved;
            }
        }

        [Fact]
        public void CompareTextMatchesCaseSensitiveSubstrings()
        {
            Assert.True(CommonFunctions.compareText(new[] { "x", "log4j" }, "lib/log4j-api.jar"));
            // Case matters, so "Log4J" doesn't match "log4j"; an empty pattern list matches
            // nothing.
            Assert.False(CommonFunctions.compareText(new[] { "log4j" }, "Log4J-api.jar"));
            Assert.False(CommonFunctions.compareText(new string[0], "log4j"));
        }

        [Fact]
        public void ListDrivesGivesNamesWithoutTheDriveSuffix()
        {
            var drives = CommonFunctions.ListDrives();
            Assert.NotEmpty(drives);
            Assert.DoesNotContain(drives, d => d.Contains(":\\"));
        }

        [Fact]
        public void ProgramScansFoldersAndReportsTheFigures()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string vulnerable = Path.Combine(dir, "lib", "log4j-core-2.14.1.jar");
            Directory.CreateDirectory(Path.Combine(dir, "lib"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "");
            File.WriteAllText(vulnerable, "");
            File.WriteAllText(Path.Combine(dir, "lib", "log4j-core-2.17.1.jar"), "");
            string saved = Global._xmlpath;
            Global._xmlpath = Path.GetTempFileName();
            // Main saves the --language value into the settings file, so it gets a temporary copy.
            File.Copy("configuration.xml", Global._xmlpath, true);
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Runs Main by reflection with two roots; "missing" doesn't exist and is skipped
                // without being counted, so the directories are just dir and lib.
                typeof(CommonFunctions).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "--language", "en", dir, Path.Combine(dir, "missing") } });
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(Global._xmlpath);
                Global._xmlpath = saved;
                Directory.Delete(dir, true);
            }
            string report = output.ToString();
            Assert.Contains("Found Vulnerabilities: " + vulnerable, report);
            // a.txt and both jars count as files, and the report uses the English labels.
            Assert.Contains("Files Scanned: 3", report);
            Assert.Contains("Scanned Directories: 2", report);
            // The trailing newline pins the report totals, since the per-file lines share the same
            // labels but end with a path.
            Assert.Contains("Found Vulnerabilities: 1" + Environment.NewLine, report);
            Assert.Contains("Vulnerable files found: 1" + Environment.NewLine, report);
        }
    }
}
