/*
 * Opens a file read-only and hands the stream to a parser, returning the parser's result. The
 * stream is disposed as soon as Parse or ParseObject returns, so a parser has to finish reading
 * before it returns.
 */
using System.IO;
using ValleVex.Logging;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class FileLoader : IFileLoader
    {
        private readonly ILogger _logger;
        public FileLoader(ILogger logger)
        {
            _logger = logger;
        }

        public ParseResult<TContainer> Load<TContainer>(string filePath, IParser<TContainer> parser)
        {
            using (var stream = LoadStream(filePath))
            {
                return parser.Parse(filePath, stream);
            }
        }

        public object LoadObject(string filePath, IObjectParser parser)
        {
            using (var stream = LoadStream(filePath))
            {
                return parser.ParseObject(filePath, stream);
            }
        }

        private Stream LoadStream(string filePath)
        {
            Stream stream = null;
            try
            {
                // The file is only read, so it is opened for read access and shared for reading.
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            }
            catch (System.Exception e)
            {
                // Open failures, such as a missing file or denied access, are logged and
                // swallowed. The method then returns null, which the using blocks accept and pass
                // on to the parser.
                _logger.Error(e.Message, e);
            }
            return stream;
        }
    }
}
