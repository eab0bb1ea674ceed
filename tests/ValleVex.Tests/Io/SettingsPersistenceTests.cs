/*
 * Tests settings persistence. ObjectPersister saves and loads an object as XML in a folder and
 * falls back to the object's defaults when the file is missing or unreadable. KeyValueRepository
 * stores string values by key in an XML file. Each test uses its own TempFolder, and separate
 * instances share data only through the file.
 */
using ValleVex.Io;
using ValleVex.Io.Serialization;
using ValleVex.Io.SettingsPersistence;

namespace ValleVex.Tests.Io
{
    public class Settings : IPersistedObject<Settings>
    {
        public string Name { get; set; }
        public int Count { get; set; }

        /// <summary>
        /// Supplies the values the persister falls back to when loading finds nothing usable.
        /// </summary>
        public Settings CreateDefaultSettings() => new Settings { Name = "default", Count = 1 };
    }

    public class SettingsPersistenceTests
    {
        private readonly TestLogger _logger = new TestLogger();

        /// <summary>
        /// Each call builds a new persister with its own serializer and gateway, so data can pass
        /// between two of them only through the file.
        /// </summary>
        private ObjectPersister<Settings> CreatePersister(TempFolder folder) =>
            new ObjectPersister<Settings>(new XmlFileSerializer<Settings>(new FileGateway(_logger), _logger))
            {
                FolderPath = folder.Path,
                FileName = "settings.xml"
            };

        [Fact]
        public void Saved_settings_are_loaded_back()
        {
            using var folder = new TempFolder();
            CreatePersister(folder).SaveToFile(new Settings { Name = "mine", Count = 3 });

            var loaded = CreatePersister(folder).LoadFromFile();

            Assert.Equal(("mine", 3), (loaded.Name, loaded.Count));
        }

        [Fact]
        public void Missing_file_gives_the_defaults_and_writes_them()
        {
            using var folder = new TempFolder();

            // A missing file yields the defaults, and the defaults are then written, so the file
            // exists afterwards.
            Assert.Equal("default", CreatePersister(folder).LoadFromFile().Name);
            Assert.True(File.Exists(folder.File("settings.xml")));
        }

        [Fact]
        public void Unreadable_file_gives_the_defaults_and_is_logged()
        {
            using var folder = new TempFolder();
            // The text "x" is not an int, so reading fails. The defaults are returned and exactly
            // one error is logged.
            File.WriteAllText(folder.File("settings.xml"), "<Settings><Count>x</Count></Settings>");

            Assert.Equal("default", CreatePersister(folder).LoadFromFile().Name);
            Assert.Single(_logger.Errors);
        }

        [Fact]
        public void Key_value_repository_sets_gets_and_deletes_keys_in_its_file()
        {
            using var folder = new TempFolder();
            var settings = new FileSettings { FilePath = folder.File("keys.xml") };
            var repository = new KeyValueRepository<FileSettings>(settings, new FileGateway(_logger), _logger);

            repository.Set("Server", "host1");
            repository.Set("Port", null);

            var reopened = new KeyValueRepository<FileSettings>(settings, new FileGateway(_logger), _logger);
            // Keys are found regardless of case ("server" finds "Server"), and a null value reads
            // back as an empty string.
            Assert.Equal(("host1", ""), (reopened.Get("server"), reopened.Get("Port")));
            reopened.Delete("Server");
            // The first repository sees the delete made through the second one, so it does not
            // answer from an older copy of the file.
            Assert.Null(repository.Get("Server"));
            Assert.Single(_logger.Errors); // the first load found no file
        }

        public class FileSettings : IKeyValueRepositorySettings
        {
            public string FilePath { get; set; }
        }
    }
}
