using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.StatusLogImport
{
    /// <summary>
    /// Adds no members to IParser&lt;IredesStatusLog&gt;; it only names a distinct type.
    /// </summary>
    public interface IStatusLogD65Parser : IParser<IredesStatusLog>
    {
    }
}
