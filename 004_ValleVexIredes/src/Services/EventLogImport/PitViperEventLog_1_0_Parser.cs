/*
 * Supplies the format 1.0 specifics for parsing PitViper IREDES event logs by overriding hooks of
 * a shared base parser. It fills the log's report id and logging time span from drill-rig elements
 * of the root, and builds delay events from event elements.
 */
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.IredesParsing;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class PitViperEventLog_1_0_Parser : PitViperEventLogParserBase,
                                               IPitViperEventLog_1_0_Parser
    {
        public PitViperEventLog_1_0_Parser(IIredesHeaderParser iredesHeaderParser,
                                           IIredesEventLog_1_0_Format iredesEventLog_1_0_Format,
                                           IIredes_1_0_StateEventParser iredes_1_0_StateEventParser)
            : base(iredesHeaderParser, iredesEventLog_1_0_Format, iredes_1_0_StateEventParser)
        {
        }
        
        protected override void ParseSpecificHeader()
        {
            // The report id is kept as raw element text, while the two log times below are
            // converted to dates.
            IredesEventLog.ReportId = RootElement.GetDrillRigElementValue("ReportId");
            IredesEventLog.StartLogTime = RootElement.GetDrillRigElementValue("StartLogTime").ParseInvariantDate();
            IredesEventLog.EndLogTime = RootElement.GetDrillRigElementValue("EndLogTime").ParseInvariantDate();
        }

        protected override IredesEvent CreateDelayEvent(XElement iredesEventElement)
        {
            // Only the delay code is read from the element; no other properties of the delay event
            // are set here.
            return new IredesDelayEvent {DelayCode = iredesEventElement.GetDrillRigElementValue("DelayCode")};
        }
    }
}
