/*
 * Tests where the license server name is kept. One place is a key=value file read and written by
 * StoredLicenseServerRetriever; the other is the SearchList line of the Rockey ini behind
 * CommonLicenseHandlerSettings.LicenseServer. Each test gets its own temp folder. When the ini's
 * SearchList is empty the stored file supplies the name, and setting a name updates both files.
 */
using System.IO;
using ValleVex.Licensing;

namespace ValleVex.Licensing.Tests
{
    public class LicenseServerFilesTests : IDisposable
    {
        private readonly string _folder = Directory.CreateTempSubdirectory("licensing").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Writes the lines only when some are given; with none, the path points to a file that
        /// does not exist yet.
        /// </summary>
        private string PathOf(string name, params string[] lines)
        {
            var path = Path.Combine(_folder, name);
            if (lines.Length > 0)
            {
                File.WriteAllLines(path, lines);
            }
            return path;
        }

        /// <summary>
        /// The key matches regardless of case, the value is trimmed, and the leading # line is
        /// passed over. With no LicenseServer line the result is empty.
        /// </summary>
        [Theory]
        [InlineData("licenseserver= host1 ", "host1")]
        [InlineData("Other=x", "")]
        public void StoredServer_IsReadFromItsLine(string line, string expected)
        {
            Assert.Equal(expected, new StoredLicenseServerRetriever().GetStoredLicenseServer(PathOf("stored.txt", "# x", line)));
        }

        [Fact]
        public void StoredServer_MissingFileGivesEmpty_AndWrittenServerReadsBack()
        {
            var retriever = new StoredLicenseServerRetriever();
            var path = PathOf("stored.txt");
            // A missing file reads as empty, and SetStoredLicenseServer then creates it.
            Assert.Equal("", retriever.GetStoredLicenseServer(path));
            retriever.SetStoredLicenseServer("10.0.0.7", path);
            Assert.Equal("10.0.0.7", retriever.GetStoredLicenseServer(path));
        }

        [Fact]
        public void IniSearchList_IsReadAndOnlyItsFirstLineReplaced()
        {
            // Key and value are trimmed around the equals sign, and only the first SearchList line
            // is read.
            var ini = PathOf("rockey.ini", "[Net]", "SearchList = host1 ", "searchlist=second");
            var settings = new CommonLicenseHandlerSettings { RockeyIniFilePath = ini };
            Assert.Equal("host1", settings.LicenseServer);

            settings.LicenseServer = "host2";

            // The written line drops the spaces, and the later lowercase searchlist line stays as
            // it was.
            Assert.Equal(new[] { "[Net]", "SearchList=host2", "searchlist=second" }, File.ReadAllLines(ini));
        }

        [Fact]
        public void StoredServerFile_FillsTheIni_AndLaterChangesReachBoth()
        {
            var ini = PathOf("rockey.ini", "SearchList=");
            var stored = PathOf("stored.txt", "LicenseServer=keyserver");
            var settings = new CommonLicenseHandlerSettings { RockeyIniFilePath = ini, StoredLicenseServerFilePath = stored };
            // With an empty SearchList the name comes from the stored file.
            Assert.Equal("keyserver", settings.LicenseServer);

            settings.LicenseServer = "other";

            Assert.Equal("other", settings.LicenseServer);
            // The new name reaches the stored file as well as the setting.
            Assert.Equal("other", new StoredLicenseServerRetriever().GetStoredLicenseServer(stored));
        }
    }
}
