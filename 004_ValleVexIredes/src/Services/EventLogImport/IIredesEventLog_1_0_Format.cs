namespace ValleVex.Iredes.Services.EventLogImport
{
    /// <summary>
    /// Adds no members; it only names a distinct event log format.
    /// </summary>
    public interface IIredesEventLog_1_0_Format : IIredesEventLogFormat
    {
    }
}
