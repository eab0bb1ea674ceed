namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct element parser type.
    /// </summary>
    public interface IIredesDelayXElementParser : IIredesXElementParser
    {
    }
}
