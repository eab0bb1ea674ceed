/*
 * Ties the shared state event parsing to the 1.0 event log format, adding nothing else.
 */
namespace ValleVex.Iredes.Services.EventLogImport
{
    public class Iredes_1_0_StateEventParser : IredesStateEventParser, IIredes_1_0_StateEventParser
    {
        public Iredes_1_0_StateEventParser(IIredesEventLog_1_0_Format iredesEventLogFormat) : base(iredesEventLogFormat)
        {
        }
    }
}
