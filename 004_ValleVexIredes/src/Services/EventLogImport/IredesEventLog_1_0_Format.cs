/*
 * Supplies "TimeTag" as the event time element name for 1.0 logs.
 */
namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesEventLog_1_0_Format : IIredesEventLog_1_0_Format
    {
        public string EventTimeElementTagName
        {
            get { return "TimeTag"; }
        }
    }

}
