/*
 * Tests FileGateway: its Try methods report success as a bool or a Maybe and log failures instead
 * of throwing. The tests also cover XML encoding, saving a stream and the temp file helpers that
 * delete their files after the action. Every test works inside a TempFolder, and the TestLogger
 * records the errors.
 */
using System.Text;
using System.Xml.Linq;
using ValleVex.Io;
using ValleVex.Io.TempFile;

namespace ValleVex.Tests.Io
{
    public class FileGatewayTests
    {
        /// <summary>
        /// Collects the logged error messages, so tests can count failures and compare their text.
        /// </summary>
        private readonly TestLogger _logger = new TestLogger();
        private readonly FileGateway _gateway;

        public FileGatewayTests()
        {
            // xUnit creates a new instance for each test, so every test starts with an empty
            // logger and a new gateway.
            _gateway = new FileGateway(_logger);
        }

        [Fact]
        public void Writes_and_reads_text()
        {
            using var folder = new TempFolder();
            var path = folder.File("a.txt");

            Assert.True(_gateway.TryWriteText(path, "hello"));
            Assert.True(_gateway.TryAppendText(path, "!"));

            // TryReadAllText returns a Maybe, compared here with the expected text wrapped as a
            // value.
            Assert.Equal("hello!".ToJust(), _gateway.TryReadAllText(path));
            Assert.Empty(_logger.Errors);
        }

        [Fact]
        public void Failures_are_logged_and_reported_instead_of_thrown()
        {
            using var folder = new TempFolder();
            // The subfolder does not exist, so each of the three calls below fails and logs
            // exactly one error.
            var path = folder.File("missing/a.txt");

            Assert.False(_gateway.TryWriteText(path, "x"));
            Assert.False(_gateway.TryReadAllText(path).HasValue());
            Assert.False(_gateway.TryGetFilesInFolder(path, "*").HasValue());

            Assert.Equal(3, _logger.Errors.Count);
            Assert.Equal("TryWriteText failed for path: " + path, _logger.Errors[0]);
        }

        [Fact]
        public void Saves_xml_as_utf8_without_byte_order_mark()
        {
            using var folder = new TempFolder();
            var path = folder.File("a.xml");

            Assert.True(_gateway.TrySaveXDocument(new XDocument(new XElement("Root", "å")), path));

            // The first byte being '<' shows that no UTF-8 byte order mark was written. The
            // non-ASCII "å" still reads back correctly.
            Assert.Equal((byte)'<', File.ReadAllBytes(path)[0]);
            Assert.Equal("å", _gateway.ReadXDocument(path).Root.Value);
        }

        [Fact]
        public void Saves_a_whole_stream_and_keeps_its_position()
        {
            using var folder = new TempFolder();
            // The position starts at 2, but all three bytes must be saved and the position
            // restored afterwards.
            var stream = new MemoryStream(Encoding.ASCII.GetBytes("abc")) { Position = 2 };

            Assert.True(_gateway.TrySaveEntireStream(stream, folder.File("s.bin")));

            Assert.Equal(2, stream.Position);
            Assert.Equal("abc", File.ReadAllText(folder.File("s.bin")));
        }

        [Fact]
        public void Temp_file_is_deleted_after_the_action()
        {
            string path = null;

            // The extension is given without a dot, and the generated path must end in ".txt". The
            // file exists during the action and is gone after Run returns.
            new TempFileFactory(_gateway).Create().Run("txt", context =>
            {
                path = context.TempFilePath;
                context.FileGateway.WriteText(path, "x");
                Assert.True(File.Exists(path));
            });

            Assert.EndsWith(".txt", path);
            Assert.False(File.Exists(path));
        }

        [Fact]
        public void Temp_files_container_deletes_every_path_and_then_refuses_more()
        {
            var paths = new List<string>();
            ITempFilesContainer container = null;

            // The two requested paths must differ, every file written to them is deleted when Run
            // ends, and the container then throws ObjectDisposedException for further requests.
            new TempFile(_gateway).Run(c =>
            {
                container = c;
                paths.Add(c.GetTempFilePath("a"));
                paths.Add(c.GetTempFilePath("b"));
                paths.ForEach(p => File.WriteAllText(p, "x"));
            });

            Assert.NotEqual(paths[0], paths[1]);
            Assert.All(paths, p => Assert.False(File.Exists(p)));
            Assert.Throws<ObjectDisposedException>(() => container.GetTempFilePath("c"));
        }
    }
}
