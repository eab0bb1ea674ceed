/*
 * Gives drill plan schema validation its own interface over IIredesSchemaValidator.
 */
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.DrillPlanImport
{
    public interface IDrillPlanSchemaValidator : IIredesSchemaValidator
    {
    }
}
