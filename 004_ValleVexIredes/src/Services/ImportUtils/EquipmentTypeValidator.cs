/*
 * Accepts an XML file only when its root element has the configured name and its parsed IREDES
 * header reports a matching equipment type. It keeps the base checks for existence and extension,
 * switches the extension to xml, and adds a content test built from the scanner, the file loader
 * and the header parser.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Properties;
    using ValleVex.Iredes.Services.IredesParsing;
    using ValleVex.Io;

    public class EquipmentTypeValidator<T> : FileTypeValidator<T>
    {
        private readonly string _xmlRootNode;
        private readonly IXmlFileScanner _xmlFileScanner;
        private readonly IIredesHeaderParser _iredesHeaderParser;
        private readonly string _equipmentType;
        private readonly IFileLoader _fileLoader;

        public EquipmentTypeValidator(
            string xmlRootNode,
            string equipmentType,
            IFileGateway fileGateway,
            IParser<T> parser,
            IFileLoader fileLoader,
            IXmlFileScanner xmlFileScanner,
            IIredesHeaderParser iredesHeaderParser
            ) : base(fileGateway, parser, fileLoader)
        {
            _fileLoader = fileLoader;
            _equipmentType = equipmentType;
            _iredesHeaderParser = iredesHeaderParser;
            _xmlRootNode = xmlRootNode;
            _xmlFileScanner = xmlFileScanner;
            // Overrides the txt default that the base constructor has just set.
            FileExtension = "xml";
        }

        public override bool FileContentIsOfCorrectType(string path)
        {
            // A missing root node name is treated as a configuration error, so the method throws
            // instead of reporting the file as another type.
            if (_xmlRootNode.IsNullOrEmpty())
            {
                throw new InvalidXmlRootNodeNameException();
            }

            if (!_xmlFileScanner.HasRootNodeName(_xmlRootNode, path))
            {
                return false;
            }

            var parseResult = _fileLoader.Load<IredesHeader>(path, _iredesHeaderParser);
            // A header parsed with a warning still counts. The match is a case-insensitive
            // substring test, so a header value that merely contains the configured type also
            // passes.
            return parseResult.ItemIsParsed && parseResult.Container.EquipmentType.ContainsInvariantIgnoreCase(_equipmentType);
        }
    }
}
