/*
 * Sets up the shared file validator for production log files. The base receives the file gateway
 * and loader, and the production log parser is paired with its schema validator in one XML
 * file-type validator registered under "DRPPerf".
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Io;
using System.Collections.Generic;

namespace ValleVex.Iredes.Services.ProductionLogImport
{
    public class ProductionLogFileValidator : FileValidatorBase<IredesProductionLog>, IProductionLogFileValidator
    {
        private readonly IProductionLogParser _parser;
        private readonly IProductionLogSchemaValidator _schemaValidator;

        public ProductionLogFileValidator(IProductionLogParser parser,
            IProductionLogSchemaValidator schemaValidator, IFileGateway fileGateway, IFileLoader fileLoader)
            : base(fileGateway, fileLoader)
        {
            _parser = parser;
            _schemaValidator = schemaValidator;
        }

        /// <summary>
        /// Built anew each time this property is read.
        /// </summary>
        protected override IEnumerable<IFileTypeValidator<IredesProductionLog>> FileTypeValidators => new[]
        {
            CreateXmlFileTypeValidator("DRPPerf", _parser, _schemaValidator),
        };
    }
}
