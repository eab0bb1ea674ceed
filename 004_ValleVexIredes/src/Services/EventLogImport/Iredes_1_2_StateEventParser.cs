/*
 * Ties the shared state event parsing to the 1.2 event log format, adding nothing else.
 */
namespace ValleVex.Iredes.Services.EventLogImport
{
    public class Iredes_1_2_StateEventParser : IredesStateEventParser, IIredes_1_2_StateEventParser
    {
        public Iredes_1_2_StateEventParser(IIredesEventLog_1_2_Format iredesEventLogFormat) : base(iredesEventLogFormat)
        {
        }
    }
}
