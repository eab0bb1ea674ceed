namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members; it is the common type for both state event parsers.
    /// </summary>
    public interface IIredesStateEventParser : IIredesXElementParser
    {
    }
}
