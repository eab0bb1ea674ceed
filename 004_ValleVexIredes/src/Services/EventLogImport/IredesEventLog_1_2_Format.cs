/*
 * Supplies "EventTime" as the event time element name for 1.2 logs.
 */
namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesEventLog_1_2_Format : IIredesEventLog_1_2_Format
    {
        public string EventTimeElementTagName
        {
            get { return "EventTime"; }
        }
    }
}
