/*
 * Picks, for each file, the first type validator that claims it and delegates validation to that
 * validator. Subclasses supply the ordered FileTypeValidators and can build plain or XML
 * validators with the factory methods, which share this object's gateway and loader. ValidateFile
 * stores the chosen validator in a field that Validate then reads, so Validate depends on
 * ValidateFile having run first for the same path.
 */
using System.Collections.Generic;
using System.Linq;
using ValleVex.Io;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public abstract class FileValidatorBase<TContainer> : IFileValidator<TContainer>
    {
        private readonly IFileLoader _fileLoader;
        private readonly IFileGateway _fileGateway;
        private IFileTypeValidator<TContainer> _currentFileTypeValidator;

        public IList<string> ValidFileExtensions
        {
            // Recomputed from the current validators on every read, with duplicates removed.
            get { return FileTypeValidators.Select(fileTypeValidator => fileTypeValidator.FileExtension).Distinct().ToList(); }
        }

        protected FileValidatorBase(IFileGateway fileGateway, IFileLoader fileLoader)
        {
            _fileGateway = fileGateway;
            _fileLoader = fileLoader;
        }

        protected abstract IEnumerable<IFileTypeValidator<TContainer>> FileTypeValidators { get; }

        public virtual Maybe<FileValidationResult<TContainer>> ValidateFile(string filePath)
        {
            // The order of FileTypeValidators sets the priority. Each candidate's type check may
            // touch the file system and parse content.
            _currentFileTypeValidator = FileTypeValidators.FirstOrDefault(x => x.FileIsOfCorrectType(filePath));

            // A file that no validator claims gives Nothing rather than an error.
            if (_currentFileTypeValidator == null)
                return Maybe<FileValidationResult<TContainer>>.Nothing;

            return Maybe<FileValidationResult<TContainer>>.Just(Validate(filePath));
        }

        public virtual IEnumerable<FileValidationResult<TContainer>> ValidateFolder(string folder)
        {
            // ToList forces every file in the folder to be validated before the method returns.
            return _fileGateway.GetFilesInFolder(folder).Choose<string, FileValidationResult<TContainer>>(ValidateFile).ToList();
        }

        protected virtual FileValidationResult<TContainer> Validate(string filePath)
        {
            return _currentFileTypeValidator.ValidateFile(filePath);
        }

        public bool FileIsOfCorrectType(string path)
        {
            return FileTypeValidators.Any(x => x.FileIsOfCorrectType(path));
        }

        protected FileTypeValidator<TContainer> CreateFileTypeValidator(string fileExtension, IParser<TContainer> parser)
        {
            return new FileTypeValidator<TContainer>(_fileGateway, parser, _fileLoader)
            {
                FileExtension = fileExtension
            };
        }

        /// <summary>
        /// Each XML validator gets a fresh XmlFileScanner.
        /// </summary>
        protected FileTypeValidator<TContainer> CreateXmlFileTypeValidator(string rootNodeName, IParser<TContainer> parser, IIredesSchemaValidator schemaValidator)
        {
            return new XmlFileTypeValidator<TContainer>(rootNodeName, parser, schemaValidator, _fileGateway, new XmlFileScanner(), _fileLoader);
        }
    }
}
