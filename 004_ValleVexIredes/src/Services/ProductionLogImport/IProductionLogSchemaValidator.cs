using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.ProductionLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct schema validator type.
    /// </summary>
    public interface IProductionLogSchemaValidator : IIredesSchemaValidator
    {
    }
}
