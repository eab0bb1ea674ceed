/*
 * Decides whether a path is a file this validator handles and produces a FileValidationResult for
 * it. FileIsOfCorrectType chains existence, extension and content checks. ValidateFile loads the
 * file through the file loader and parser, records the name and size, then calls the
 * ValidateSchema hook, which subclasses override to add schema results.
 */
using System.IO;
using ValleVex.Io;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class FileTypeValidator<T> : IFileTypeValidator<T>
    {
        private readonly IParser<T> _parser;
        private readonly IFileLoader _fileLoader;
        protected readonly IFileGateway FileGateway;
        public FileTypeValidator(IFileGateway fileGateway, IParser<T> parser, IFileLoader fileLoader)
        {
            FileGateway = fileGateway;
            _parser = parser;
            _fileLoader = fileLoader;
            // This is the default extension; subclasses and creators may replace it.
            FileExtension = "txt";
        }

        public string FileExtension { get; set; }

        public virtual bool FileIsOfCorrectType(string path)
        {
            // The checks short-circuit, so content is inspected only for existing files with the
            // expected extension.
            return Exists(path) && HasExpectedExtension(path) && FileContentIsOfCorrectType(path);
        }

        private bool Exists(string path)
        {
            return FileGateway.ExistsFile(path);
        }

        private bool HasExpectedExtension(string path)
        {
            // The comparison ignores case and the dot: "Data.XML" gives "xml", and a path with no
            // extension gives an empty string, which never matches.
            return FileExtension.ToLower() == Path.GetExtension(path).ToLower().TrimStart('.');
        }

        public virtual FileValidationResult<T> ValidateFile(string filePath)
        {
            var fileValidationResult = new FileValidationResult<T>();

            if (_parser is INamedParser)
            {
                fileValidationResult.ParserName = (_parser as INamedParser).ParserName;
            }

            // Parsing runs before the size lookup and the schema hook, so ValidateSchema sees a
            // filled ParseResult.
            fileValidationResult.ParseResult = _fileLoader.Load(filePath, _parser);
            fileValidationResult.FileSizeInBytes = System.Convert.ToInt32(FileGateway.GetFileSizeInBytes(filePath));
            fileValidationResult.FileName = Path.GetFileName(filePath);
            ValidateSchema(filePath, fileValidationResult);
            return fileValidationResult;
        }

        protected virtual void ValidateSchema(string filePath, FileValidationResult<T> currentFileValidationResult)
        {

        }

        /// <summary>
        /// Base validators accept any content; subclasses narrow this.
        /// </summary>
        public virtual bool FileContentIsOfCorrectType(string path)
        {
            return true;
        }

        public ParseResult<T> Parse(string path, Stream stream)
        {
            return _parser.Parse(path, stream);
        }
    }
}
