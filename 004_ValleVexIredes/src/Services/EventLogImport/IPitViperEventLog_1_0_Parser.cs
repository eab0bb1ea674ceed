using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members to IParser&lt;IredesEventLog&gt;; it only names a distinct type.
    /// </summary>
    public interface IPitViperEventLog_1_0_Parser : IParser<IredesEventLog>
    {
    }
}
