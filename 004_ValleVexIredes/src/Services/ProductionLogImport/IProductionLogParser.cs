using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.ProductionLogImport
{
    /// <summary>
    /// Adds no members to IParser&lt;IredesProductionLog&gt;; it only names a distinct type.
    /// </summary>
    public interface IProductionLogParser : IParser<IredesProductionLog>
    {
    }
}
