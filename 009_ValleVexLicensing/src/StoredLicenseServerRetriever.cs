/*
 * Reads and writes a license server name kept as a `LicenseServer=` line in a small text file.
 */
using System;
using System.IO;

namespace ValleVex.Licensing
{
    public class StoredLicenseServerRetriever
    {
        public string GetStoredLicenseServer(string licenseServerFilePath)
        {
            var licenseServer = ""; 
            if (File.Exists(licenseServerFilePath))
            {
                using (var streamReader = new StreamReader(licenseServerFilePath))
                {
                    while (!streamReader.EndOfStream)
                    {
                        string current = streamReader.ReadLine();
                        // The first line starting with `LicenseServer=`, ignoring case, wins; its
                        // value after `=` is trimmed, so `LICENSESERVER= box1 ` yields `box1`. A
                        // missing file or no such line gives an empty string.
                        if (current!=null && current.StartsWith("LicenseServer=", StringComparison.InvariantCultureIgnoreCase))
                        {
                            licenseServer = current.Substring
                                (current.IndexOf('=') + 1).Trim();
                            break;
                        }
                    }
                }
            }

            return licenseServer;
        }

        public void SetStoredLicenseServer(string licenseServer, string licenseServerFilePath)
        {
            // Overwrites the whole file with this single line, dropping any other content.
            using (var streamwriter = new StreamWriter(licenseServerFilePath))
            {
                streamwriter.WriteLine("LicenseServer=" + licenseServer);
            }
        }
    }
}
