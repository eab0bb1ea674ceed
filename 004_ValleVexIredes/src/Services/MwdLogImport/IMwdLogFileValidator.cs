using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.MwdLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct validator type.
    /// </summary>
    public interface IMwdLogFileValidator : IFileValidator<IredesMwdLog>
    {
    }
}
