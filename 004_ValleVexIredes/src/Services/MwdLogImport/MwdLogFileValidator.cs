/*
 * Sets up the shared file validator for MwdLog files: the base receives the file gateway and
 * loader, while the parser and schema validator kept here feed one XML file-type validator,
 * registered under "DRMWD".
 */
using System.Collections.Generic;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Io;

namespace ValleVex.Iredes.Services.MwdLogImport
{
    public class MwdLogFileValidator : FileValidatorBase<IredesMwdLog>, IMwdLogFileValidator
    {
        private readonly IMwdLogParser _parser;
        private readonly IMwdLogSchemaValidator _schemaValidator;

        public MwdLogFileValidator(IMwdLogParser parser,
            IMwdLogSchemaValidator schemaValidator, IFileGateway fileGateway, IFileLoader fileLoader)
            : base(fileGateway, fileLoader)
        {
            _parser = parser;
            _schemaValidator = schemaValidator;
        }

        /// <summary>
        /// A new array and a new validator are built each time this property is read.
        /// </summary>
        protected override IEnumerable<IFileTypeValidator<IredesMwdLog>> FileTypeValidators => new[]
        {
            CreateXmlFileTypeValidator("DRMWD", _parser, _schemaValidator),
        };
    }
}
