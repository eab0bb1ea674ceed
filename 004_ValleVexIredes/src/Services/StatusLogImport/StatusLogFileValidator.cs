/*
 * Supplies the validation base with two file-type validators for status logs. The first is tied to
 * "DRStatusLog" and the equipment marker "roc" and hands matching files to the D65 parser. The
 * second is an XML validator that uses the Pit Viper status parser with schema validation. The
 * scanner and header parser are used only by the first validator.
 */
using System.Collections.Generic;
using ValleVex.Io;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.StatusLogImport
{
    public class StatusLogFileValidator : FileValidatorBase<IredesStatusLog>, IStatusLogFileValidator
    {
        private readonly IStatusLogParser _parser;
        private readonly IStatusLogD65Parser _d65Parser;
        private readonly IStatusLogSchemaValidator _schemaValidator;
        private readonly IFileGateway _fileGateway;
        private readonly IIredesHeaderParser _iredesHeaderParser;
        private readonly IFileLoader _fileLoader;
        private readonly IXmlFileScanner _xmlFileScanner;

        public StatusLogFileValidator(IStatusLogParser parser, IStatusLogD65Parser d65Parser, IStatusLogSchemaValidator schemaValidator, IFileGateway fileGateway, IIredesHeaderParser iredesHeaderParser, IFileLoader fileLoader, IXmlFileScanner xmlFileScanner) : base(fileGateway, fileLoader)
        {
            this._xmlFileScanner = xmlFileScanner;
            this._fileLoader = fileLoader;
            this._iredesHeaderParser = iredesHeaderParser;
            _fileGateway = fileGateway;
            _parser = parser;
            _d65Parser = d65Parser;
            _schemaValidator = schemaValidator;
        }

        /// <summary>
        /// The array is built anew each time the property is read, with the "roc" validator listed
        /// before the general XML one.
        /// </summary>
        protected override IEnumerable<IFileTypeValidator<IredesStatusLog>> FileTypeValidators =>
            new[]
            {
                new EquipmentTypeValidator<IredesStatusLog>("DRStatusLog", "roc", _fileGateway, _d65Parser, _fileLoader, _xmlFileScanner, _iredesHeaderParser),
                CreateXmlFileTypeValidator("DRStatusLog", _parser, _schemaValidator)
            };
    }
}
