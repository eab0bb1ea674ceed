using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.StatusLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct schema validator type.
    /// </summary>
    public interface IStatusLogSchemaValidator : IIredesSchemaValidator
    {
    }
}
