/*
 * Parses a Pit Viper status log. The base class calls CreateAndParseSpecific, which creates a
 * PitViperStatusLog in the _statusLog field and fills it from drill-rig elements; the base then
 * adds the header and common fields. Machine state, operator, position and engine hours are always
 * read. The counters and tank levels are read only when a non-blank RotationHours element marks
 * the entry as a full Pit Viper entry.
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
    public class StatusLogParser : StatusLogParserBase, IStatusLogParser
    {

        /// <summary>
        /// Holds the log under construction so the private parsing steps can write to it. Each call
        /// to CreateAndParseSpecific replaces it.
        /// </summary>
        private PitViperStatusLog _statusLog;

        public StatusLogParser(IIredesHeaderParser headerParser) : base(headerParser)
        {
        }

        protected override IredesStatusLog CreateAndParseSpecific(XElement rootElement)
        {
            _statusLog = new PitViperStatusLog();
            ParseStatusEntry(rootElement);
            return _statusLog;
        }

        private void ParseStatusEntry(XElement rootElement)
        {
            // After this method returns, the base class assigns OperatorId, DrillRigPosition and
            // EngineHours again from the same elements.
            _statusLog.MachineState = MachineStateFromElement(rootElement.GetDrillRigElement("MachineState"));
            _statusLog.OperatorId = rootElement.GetDrillRigElementValue("OperatorId");
            _statusLog.DrillRigPosition = rootElement.GetDrillRigElement("DrillRigPosition").ParsePoint(IredesNamespaces.DrillRig);
            _statusLog.EngineHours = rootElement.GetDrillRigElementValue("EngineHours").ParseInvariantDouble();

            if (IsPitViperStatusEntry(rootElement))
            {
                ParsePitViperStatusEntry(rootElement);
            }
        }

        /// <summary>
        /// A blank RotationHours marks a shorter entry, and the counters below then keep their
        /// default values.
        /// </summary>
        private static bool IsPitViperStatusEntry(XElement rootElement)
        {
            return !rootElement.GetDrillRigElementValue("RotationHours").IsNullOrWhiteSpace();
        }

        private void ParsePitViperStatusEntry(XElement rootElement)
        {
            // Hour counters use the log's time format via ParseTimeFromLogFormat, while
            // AccHoleLength, power consumption and tank levels are parsed as invariant doubles.
            _statusLog.RotationHours = rootElement.GetDrillRigElementValue("RotationHours").ParseTimeFromLogFormat();
            _statusLog.MachineHours = rootElement.GetDrillRigElementValue("MachineHours").ParseTimeFromLogFormat();
            _statusLog.LubePumpHours = rootElement.GetDrillRigElementValue("LubePumpHours").ParseTimeFromLogFormat();
            _statusLog.AutoNavigationHours = rootElement.GetDrillRigElementValue("AutoNavigationHours").ParseTimeFromLogFormat();
            _statusLog.AccHoleLength = rootElement.GetDrillRigElementValue("AccHoleLength").ParseInvariantDouble();
            _statusLog.TotalTramHours = rootElement.GetDrillRigElementValue("TotalTramHours").ParseTimeFromLogFormat();
            _statusLog.AirOnHours = rootElement.GetDrillRigElementValue("AirOnHours").ParseTimeFromLogFormat();
            _statusLog.ElectricalPowerConsumption = rootElement.GetDrillRigElementValue("ElectricalPowerConsumption").ParseInvariantDouble();
            _statusLog.WaterTankLevel = rootElement.GetDrillRigElementValue("WaterTankLevel").ParseInvariantDouble();
            _statusLog.LubeTankLevel = rootElement.GetDrillRigElementValue("LubeTankLevel").ParseInvariantDouble();
            _statusLog.FuelTankLevel = rootElement.GetDrillRigElementValue("FuelTankLevel").ParseInvariantDouble();
        }

        private IredesPitViperMachineState MachineStateFromElement(XElement element)
        {
            // Text that names no IredesPitViperMachineState member leaves the default value
            // instead of raising an error.
            Enum.TryParse(element.Value, out IredesPitViperMachineState iredesMachineState);
            return iredesMachineState;
        }
    }
}
