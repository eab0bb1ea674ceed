/*
 * Sets up the shared file validator for quality log files. The base takes the file gateway and
 * loader, and the quality log parser and its schema validator form one XML file-type validator
 * registered under "DRPQual".
 */
using System.Collections.Generic;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Io;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public class QualityLogFileValidator : FileValidatorBase<IredesQualityLog>, IQualityLogFileValidator
    {
        private readonly IIredesQualityLogParser _parser;
        private readonly IQualityLogSchemaValidator _schemaValidator;

        public QualityLogFileValidator(IIredesQualityLogParser parser,
            IQualityLogSchemaValidator schemaValidator, IFileGateway fileGateway, IFileLoader fileLoader)
            : base(fileGateway, fileLoader)
        {
            _parser = parser;
            _schemaValidator = schemaValidator;
        }

        /// <summary>
        /// A fresh array is built each time this property is read.
        /// </summary>
        protected override IEnumerable<IFileTypeValidator<IredesQualityLog>> FileTypeValidators => new[]
        {
            CreateXmlFileTypeValidator("DRPQual", _parser, _schemaValidator),
        };
    }
}
