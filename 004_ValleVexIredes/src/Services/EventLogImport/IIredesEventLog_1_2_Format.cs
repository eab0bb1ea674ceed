namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct event log format.
    /// </summary>
    public interface IIredesEventLog_1_2_Format : IIredesEventLogFormat
    {
    }
}
