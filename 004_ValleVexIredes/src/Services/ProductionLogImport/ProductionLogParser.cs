/*
 * Reads a production log XML root into an IredesProductionLog. ParseWithoutErrorHandling stores
 * the root and a fresh log in fields. It then fills in the header through the injected header
 * parser, the report id, the start and end log times, and finally the entries. The entries come
 * from two sibling lists: header names from the Perfparams children and space-separated value rows
 * from the BoomValues children, which ProductionLogEntryParser pairs by position.
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesParsing;
using System.Linq;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.ProductionLogImport
{
    public class ProductionLogParser : XElementParserBase<IredesProductionLog>, IProductionLogParser
    {
        private readonly IIredesHeaderParser _iredesHeaderParser;

        /// <summary>
        /// Replaced at the start of each parse and filled in by the private Parse methods, so one
        /// instance holds the result of one parse at a time.
        /// </summary>
        private IredesProductionLog _log;

        public ProductionLogParser(IIredesHeaderParser iredesHeaderParser)
        {
            _iredesHeaderParser = iredesHeaderParser;
        }

        public override IredesProductionLog ParseWithoutErrorHandling(XElement rootElement)
        {
            // Set first because every later step reads RootElement.
            RootElement = rootElement;
            _log = new IredesProductionLog();

            ParseHeader();
            ParseReportId();
            ParseStartLogTime();
            ParseEndLogTime();
            ParseLogEntries();

            return _log;
        }

        private void ParseLogEntries()
        {
            // Single throws unless exactly one Perfparams element and exactly one BoomValues
            // element exist anywhere below the root.
            var perfParamsElements = RootElement.Descendants(IredesNamespaces.DrillRig + "Perfparams").Single();
            var boomValuesElements = RootElement.Descendants(IredesNamespaces.DrillRig + "BoomValues").Single();
            var headers = perfParamsElements.Elements().Select((element, index) => element.Value).ToList();
            var entryRows = boomValuesElements.Elements().Select((element, index) => element.Value).ToList();

            var parser = new ProductionLogEntryParser();

            foreach (var logEntry in parser.ParseLogEntries(headers, entryRows))
            {
                _log.AddEntry(logEntry);
            }
        }

        private void ParseReportId()
        {
            _log.ReportId = RootElement.GetIredesElementValue("ReportId");
        }

        private void ParseEndLogTime()
        {
            var endLogTimeContent = RootElement.GetIredesElementValue("EndLogTime");
            _log.EndLogTime = endLogTimeContent.ParseInvariantDate();
        }

        private void ParseStartLogTime()
        {
            var startLogTimeContent = RootElement.GetIredesElementValue("StartLogTime");
            _log.StartLogTime = startLogTimeContent.ParseInvariantDate();
        }

        private void ParseHeader()
        {
            var genHeaderElement = RootElement.GetIredesElement("GenHead");
            _log.Header = _iredesHeaderParser.ParseWithoutErrorHandling(genHeaderElement);
        }
    }
}
