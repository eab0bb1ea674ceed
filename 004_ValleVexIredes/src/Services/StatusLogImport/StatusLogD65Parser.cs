/*
 * Parses a D65 status log from the drill-rig elements under the root into a D65StatusLog, which
 * the base class then completes with the header and common fields. Hour counters become TimeSpans,
 * except MachineHours, which is stored as seconds. Temperatures and levels are parsed as invariant
 * doubles, and the two low-level flags go through different bool parsers, one of them nullable.
 */
using System;
using System.Xml.Linq;

using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Iredes.Services.ImportUtils;
using StringExtensions = ValleVex.Iredes.Extensions.StringExtensions;

namespace ValleVex.Iredes.Services.StatusLogImport
{
    public class StatusLogD65Parser : StatusLogParserBase, IStatusLogD65Parser
    {
        public StatusLogD65Parser(IIredesHeaderParser headerParser) : base(headerParser)
        {
        }

        protected override IredesStatusLog CreateAndParseSpecific(XElement rootElement)
        {
            // The object is returned before any header data exists. StatusLogParserBase then
            // assigns Header, ReportId, the log times, OperatorId, position and EngineHours onto
            // it.
            return new D65StatusLog
            {
                RodHandlingHours = rootElement.GetDrillRigElementValue("RodHandlingHours").ParseInvariantTimeSpan(),
                PositioningHours = rootElement.GetDrillRigElementValue("PositioningHours").ParseInvariantTimeSpan(),
                TramHours = rootElement.GetDrillRigElementValue("TramHours").ParseInvariantTimeSpan(),
                PercussionHours = rootElement.GetDrillRigElementValue("PercussionHours").ParseInvariantTimeSpan(),
                MachineHoursInSeconds = rootElement.GetDrillRigElementValue("MachineHours").ParseSecondsFromLogHoursOrDefault(),
                FuelLevel = rootElement.GetDrillRigElementValue("FuelLevel").ParseInvariantDouble(),
                CompressorTempHighStage = rootElement.GetDrillRigElementValue("CompressorTempHighStage").ParseInvariantDouble(),
                CompressorTempLowStage = rootElement.GetDrillRigElementValue("CompressorTempLowStage").ParseInvariantDouble(),
                EngineTemp = rootElement.GetDrillRigElementValue("EngineTemp").ParseInvariantDouble(),
                AmbientTemp = rootElement.GetDrillRigElementValue("AmbientTemp").ParseInvariantDouble(),
                HydraulicOilTemp = rootElement.GetDrillRigElementValue("HydraulicOilTemp").ParseInvariantDouble(),
                WaterMistTankLevelLow = rootElement.GetDrillRigElementValue("WaterMistTankLevelLow").ParseNullableBool(),
                HECLOilTankLevelLow = rootElement.GetDrillRigElementValue("HECLOilTankLevelLow").ParseIredesBool(),
                MachineState = MachineStateFromElement(rootElement.GetDrillRigElement("MachineState"))
            };
        }

        private static IredesD65MachineState MachineStateFromElement(XElement element)
        {
            // The TryParse result is ignored, so text that names no member leaves machineState at
            // the enum's default value instead of failing the parse. Matching is case-sensitive
            // with this overload.
            Enum.TryParse(element.Value, out IredesD65MachineState machineState);
            return machineState;
        }
    }
}
