/*
 * Derives a DrillMethod from the eqpInfo string alone.
 */
using ValleVex.Iredes.Entities.Iredes;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public interface IDrillMethodParser
    {
        DrillMethod Parse(string eqpInfo);
    }
}
