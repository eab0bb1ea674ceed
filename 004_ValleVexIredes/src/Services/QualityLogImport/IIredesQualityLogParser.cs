using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    /// <summary>
    /// Adds no members to IParser&lt;IredesQualityLog&gt;; it only names a distinct type.
    /// </summary>
    public interface IIredesQualityLogParser : IParser<IredesQualityLog>
    {
    }
}
