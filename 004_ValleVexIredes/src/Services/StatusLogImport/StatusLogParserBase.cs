/*
 * Provides the shared flow for status log parsers. ParseWithoutErrorHandling has the subclass
 * create and fill its specific log type, then attaches the GenHead header and the common drill-rig
 * fields to that same object. The _iredesStatusLog field carries the object between these steps,
 * so the creation step must run first.
 */
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.ImportUtils;
using StringExtensions = ValleVex.Iredes.Extensions.StringExtensions;

namespace ValleVex.Iredes.Services.StatusLogImport
{
    public abstract class StatusLogParserBase : XElementParserBase<IredesStatusLog>
    {
        private readonly IIredesHeaderParser _headerParser;
        private IredesStatusLog _iredesStatusLog;

        protected StatusLogParserBase(IIredesHeaderParser headerParser)
        {
            _headerParser = headerParser;
        }

        public override IredesStatusLog ParseWithoutErrorHandling(XElement rootElement)
        {
            // The two later steps write into _iredesStatusLog, so the subclass object must exist
            // first. Any common field the subclass set is overwritten by the value read here.
            _iredesStatusLog = CreateAndParseSpecific(rootElement);
            ParseIredesHeader(rootElement);
            ParseStatusLog(rootElement);
            return _iredesStatusLog;
        }

        protected abstract IredesStatusLog CreateAndParseSpecific(XElement rootElement);

        private void ParseIredesHeader(XElement rootElement)
        {
            // The header comes from the GenHead element in the Iredes namespace and is parsed by
            // the injected header parser.
            _iredesStatusLog.Header = _headerParser.ParseWithoutErrorHandling(rootElement.GetIredesElement("GenHead"));
        }

        private void ParseStatusLog(XElement rootElement)
        {
            _iredesStatusLog.ReportId = rootElement.GetDrillRigElementValue("ReportId");
            _iredesStatusLog.StartLogTime = rootElement.GetDrillRigElementValue("StartLogTime").ParseInvariantDate();
            _iredesStatusLog.EndLogTime = rootElement.GetDrillRigElementValue("EndLogTime").ParseInvariantDate();
            _iredesStatusLog.OperatorId = rootElement.GetDrillRigElementValue("OperatorId");
            _iredesStatusLog.DrillRigPosition = rootElement.GetDrillRigElement("DrillRigPosition").ParsePoint(IredesNamespaces.DrillRig);
            _iredesStatusLog.EngineHours = rootElement.GetDrillRigElementValue("EngineHours").ParseInvariantDouble();
        }
    }
}
