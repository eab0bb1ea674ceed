using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct schema validator type.
    /// </summary>
    public interface IEventLogD65SchemaValidator : IIredesSchemaValidator
    {
    }
}
