/*
 * Adds no logic of its own: passes a faulty-IREDES checksum validator, a schema validator and a
 * file-info reader straight to the shared base validator.
 */
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.IredesValidation
{
    public class FaultyIredesSchemaValidator : IredesSchemaValidatorBase, IFaultyIredesSchemaValidator
    {
        public FaultyIredesSchemaValidator(IFaultyIredesChecksumValidator checksumValidator, ISchemaValidator validator, IIredesFileInfoReader iredesFileInfoReader)
            : base(checksumValidator, validator, iredesFileInfoReader)
        {
        }
    }
}
