/*
 * Gives the IredesDrillPlan parser its own interface, adding no members.
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.DrillPlanImport
{
    public interface IDrillPlanParser : IParser<IredesDrillPlan>
    {
    }
}
