using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.MwdLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct schema validator type.
    /// </summary>
    public interface IMwdLogSchemaValidator : IIredesSchemaValidator
    {
    }
}
