/*
 * Holds the flags that choose which license sources `CommonLicenseHandler` tries, along with
 * server-related paths. The license server is kept in two places: the `SearchList` line of the ini
 * file at `RockeyIniFilePath`, and optionally a separate stored-server file. `UseLicenseServer` is
 * persisted through the application's `Settings.Default`.
 */
using ValleVex.Licensing.ApplicationLicenses;
using ValleVex.Licensing.ApplicationLicenses.RockeyLicense;
using System;
using System.IO;
using System.Text;
using ValleVex.Licensing.Properties;

namespace ValleVex.Licensing
{
    public class CommonLicenseHandlerSettings
    {
        private bool _isStoredLicenseServerFilePathSet = false;
        private string _storedLicenseServerFilePath;
        public bool UseLocalRockeyLicense { get; set; }
        public bool UseNetworkRockeyLicense { get; set; }
        public bool UseLocalSentinelLicense { get; set; }
        public bool UseOfflineLicense { get; set; }
        public bool UseDemoLicense { get; set; }
        public bool IsDebug { get; set; }
        public string ApplicationVersion { get; set; }
        public string ProductName { get; set; }

        public string RockeyIniFilePath { get; set; }

        public string StoredLicenseServerFilePath
        {
            get
            {
                return _storedLicenseServerFilePath;
            }
            set
            {
                // The flag is set before `LicenseServer` is assigned, so the value read from the
                // stored file is written back to it and into the ini file. `RockeyIniFilePath`
                // must already be set, or the ini write fails. If the stored file is missing, the
                // ini `SearchList` becomes empty and the stored file is created with an empty
                // server.
                _storedLicenseServerFilePath = value;
                _isStoredLicenseServerFilePathSet = true;
                var storedLicenseServerRetriever = new StoredLicenseServerRetriever();
                LicenseServer = storedLicenseServerRetriever.GetStoredLicenseServer(_storedLicenseServerFilePath);
            }
        }

        public bool UseLicenseServer
        {
            get
            {
                return Settings.Default.UseLicenseServer;
            }

            set
            {
                // Every assignment is saved at once, so the choice persists across runs.
                Settings.Default.UseLicenseServer = value;
                Settings.Default.Save();
            }

        }


        public string LicenseServer
        {
            get
            {
                var licenseServer = string.Empty;
                // Re-reads the ini file on every get; a missing `RockeyIniFilePath` file throws
                // from the `StreamReader`.
                using (StreamReader rockeyIniFileReader = new StreamReader(RockeyIniFilePath))
                {
                    string currentLine = rockeyIniFileReader.ReadLine();
                    while (currentLine!=null)
                    {
                        if (currentLine.ContainsInvariantIgnoreCase("SEARCHLIST"))
                        {
                            // Takes the text after the first `=`, trimmed: `SearchList = hostA`
                            // yields `hostA`. A matching line without `=` yields the whole line,
                            // trimmed, because `IndexOf` returns -1. The result is empty when no
                            // line matches.
                            licenseServer = currentLine.Substring
                                (currentLine.IndexOf('=') + 1).Trim();
                            break;
                        }

                        currentLine = rockeyIniFileReader.ReadLine();
                    }
                }

                return licenseServer;
            }
            set
            {
                WriteLicenseServerToIniFile(value);
                // The stored-server file is written only after `StoredLicenseServerFilePath` has
                // been set once.
                if (_isStoredLicenseServerFilePathSet)
                {
                    var storedLicenseServerRetriever = new StoredLicenseServerRetriever();
                    storedLicenseServerRetriever.SetStoredLicenseServer(value,StoredLicenseServerFilePath);
                }
            }
        }

        private void WriteLicenseServerToIniFile(string licenseServer)
        {
            var iniFileContents = new StringBuilder();
            using (StreamReader rockeyIniFileReader = new StreamReader(RockeyIniFilePath))
            {
                bool hasReplacedSearchList = false;
                string currentLine = rockeyIniFileReader.ReadLine();
                while (currentLine != null)
                {
                    // Only the first matching line is replaced, and all other lines are kept in
                    // order. If no line matches, the file is rewritten unchanged and no
                    // `SearchList` line is added.
                    if (currentLine.ToUpper().Contains("SEARCHLIST") && !hasReplacedSearchList)
                    {
                        currentLine = "SearchList=" + licenseServer;
                        hasReplacedSearchList = true;
                    }
                    iniFileContents.AppendLine(currentLine);
                    currentLine = rockeyIniFileReader.ReadLine();
                }

            }

            // The reader is closed before this writer opens the same path; the writer truncates
            // and replaces the whole file.
            using (StreamWriter rockeyIniFileWriter = new StreamWriter(RockeyIniFilePath))
            {
                rockeyIniFileWriter.Write(iniFileContents.ToString());
            }
        }
    }
}
