/*
 * Validates drill plan files by giving the shared base validator one XML file-type validator,
 * built from the injected parser and schema validator; the file gateway and loader are passed
 * straight on to the base class.
 */
using System.Collections.Generic;
using ValleVex.Io;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.DrillPlanImport
{
    public class DrillPlanFileValidator : FileValidatorBase<IredesDrillPlan>, IDrillPlanFileValidator
    {
        private readonly IDrillPlanParser _parser;
        private readonly IDrillPlanSchemaValidator _schemaValidator;

        public DrillPlanFileValidator(
            IDrillPlanParser parser,
            IDrillPlanSchemaValidator schemaValidator,
            IFileGateway fileGateway,
            IFileLoader fileLoader) : base(fileGateway, fileLoader)
        {
            _parser = parser;
            _schemaValidator = schemaValidator;
        }

        /// <summary>
        /// A new array is built on each read, and it always holds exactly one validator, tied to
        /// the "DRPPlan" name.
        /// </summary>
        protected override IEnumerable<IFileTypeValidator<IredesDrillPlan>> FileTypeValidators => new[]
        {
            CreateXmlFileTypeValidator("DRPPlan", _parser, _schemaValidator)
        };
    }
}
