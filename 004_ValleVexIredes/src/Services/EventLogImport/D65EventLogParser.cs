/*
 * Turns an event-log XML document into an IredesEventLog. It reads the header from GenHead, then
 * the report id and the start and end log times. Each Event element is then offered to a chain of
 * five injected event parsers, and the event it yields is appended to Events. An event that no
 * parser accepts throws. The XElementParserBase.Parse wrapper catches that exception and turns the
 * whole file into an error ParseResult, so one unrecognised event fails the entire log.
 */
using System;
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class D65EventLogParser : XElementParserBase<IredesEventLog>, ID65EventLogParser
    {
        private readonly IIredesHeaderParser _iredesHeaderParser;
        private readonly IIredesD65MachineStateXElementParser _iredesD65MachineStateXElementParser;
        private readonly IIredesOperatorLoginXElementParser _iredesOperatorLoginXElementParser;
        private readonly IIredesDelayXElementParser _iredesDelayXElementParser;
        private readonly IIredesD65EcmFaultCodeXElementParser _iredesD65EcmFaultCodeXElementParser;
        private readonly IIredesStateEventParser _iredes12StateEventParser;

        public D65EventLogParser(IIredesHeaderParser iredesHeaderParser, IIredesD65MachineStateXElementParser iredesD65MachineStateXElementParser, IIredesOperatorLoginXElementParser iredesOperatorLoginXElementParser, IIredesDelayXElementParser iredesDelayXElementParser, IIredesD65EcmFaultCodeXElementParser iredesD65EcmFaultCodeXElementParser, IIredes_1_2_StateEventParser iredes12StateEventParser)
        {
            _iredesHeaderParser = iredesHeaderParser;
            _iredesD65MachineStateXElementParser = iredesD65MachineStateXElementParser;
            _iredesOperatorLoginXElementParser = iredesOperatorLoginXElementParser;
            _iredesDelayXElementParser = iredesDelayXElementParser;
            _iredesD65EcmFaultCodeXElementParser = iredesD65EcmFaultCodeXElementParser;
            _iredes12StateEventParser = iredes12StateEventParser;
        }

        public override IredesEventLog ParseWithoutErrorHandling(XElement rootElement)
        {
            var iredesEventLog = new IredesEventLog();

            iredesEventLog.Header = ParseIredesHeader(rootElement);

            //Log Data
            iredesEventLog.ReportId = rootElement.GetIredesElementValue("ReportId");
            iredesEventLog.StartLogTime = rootElement.GetIredesElementValue("StartLogTime").ParseInvariantDate();
            iredesEventLog.EndLogTime = rootElement.GetIredesElementValue("EndLogTime").ParseInvariantDate();

            // Parsers are chained in a fixed order: machine state, operator login, delay, ECM
            // fault code, and finally the state event parser. An element that several of them
            // would accept is handled by the earliest one in this order.
            foreach (var iredesEventElement in rootElement.GetDrillRigElements("Event"))
            {
                // Copy captured by the lambdas below, so each closure refers to this iteration's
                // element.
                var iredesEventElement1 = iredesEventElement;
                _iredesD65MachineStateXElementParser.Parse(iredesEventElement1)
                    .IfNoValueThen(() => _iredesOperatorLoginXElementParser.Parse(iredesEventElement1))
                    .IfNoValueThen(() => _iredesDelayXElementParser.Parse(iredesEventElement1))
                    .IfNoValueThen(() => _iredesD65EcmFaultCodeXElementParser.Parse(iredesEventElement1))
                    .IfNoValueThen(() => _iredes12StateEventParser.Parse(iredesEventElement1))
                    .Fold(e => iredesEventLog.Events.Add(e),
                        () => { throw new InvalidOperationException("Could not find any parser for Iredes Event."); });
            }
            return iredesEventLog;
        }

        /// <summary>
        /// Finds the GenHead element and uses the header parser's variant without error handling,
        /// so any header failure propagates to the caller's catch.
        /// </summary>
        private IredesHeader ParseIredesHeader(XElement rootElement)
        {
            var genHeadElement = rootElement.GetIredesElement("GenHead");
            return _iredesHeaderParser.ParseWithoutErrorHandling(genHeadElement);
        }


    }
}
