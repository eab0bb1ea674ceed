/*
 * Extends the shared hole geometry and drilling settings with the hole's planned status.
 */
namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesDrillPlanHole : IredesHole
    {
        public PlannedHoleStatus HoleStatus { get; set; }
    }
}
