/*
 * File type validator for XML files. A file is recognised by its root element name, checked
 * through the injected scanner. The extension is fixed to "xml", and schema validation is
 * delegated to the injected IREDES schema validator. Its result is stored on the validation result
 * that the base passes in.
 */
using ValleVex.Io;
namespace ValleVex.Iredes.Services.ImportUtils
{
    public class XmlFileTypeValidator<T> : FileTypeValidator<T>
    {
        private readonly IIredesSchemaValidator _schemaValidator;
        private readonly IXmlFileScanner _xmlFileScanner;

        public XmlFileTypeValidator(string rootNodeName, IParser<T> parser, IIredesSchemaValidator schemaValidator, IFileGateway fileGateway, IXmlFileScanner xmlFileScanner, IFileLoader fileLoader) : base(fileGateway, parser, fileLoader)
        {
            RootNodeName = rootNodeName;
            FileExtension = "xml";
            _schemaValidator = schemaValidator;
            _xmlFileScanner = xmlFileScanner;
        }

        public string RootNodeName { get; set; }

        protected override void ValidateSchema(string filePath, FileValidationResult<T> currentFileValidationResult)
        {
            currentFileValidationResult.SchemaValidationResult = _schemaValidator.ValidateFile(filePath);
        }

        /// <summary>
        /// The file is accepted only when its root element name matches RootNodeName exactly.
        /// </summary>
        public override bool FileContentIsOfCorrectType(string path)
        {
            // A null or empty root name is treated as a configuration error and throws, instead of
            // matching nothing.
            if (string.IsNullOrEmpty(RootNodeName)) throw new InvalidXmlRootNodeNameException();

            return _xmlFileScanner.HasRootNodeName(RootNodeName, path);
        }
    }
}
