namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct state event parser.
    /// </summary>
    public interface IIredes_1_0_StateEventParser : IIredesStateEventParser
    {
    }
}
