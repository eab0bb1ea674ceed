/*
 * Builds a D65 machine state event from a MachineState child of the event element, and returns
 * Nothing when that child is absent. The state comes from the child's text and the time from the
 * event's EventTime.
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesD65MachineStateXElementParser : IIredesD65MachineStateXElementParser
    {
        public Maybe<IredesEvent> Parse(XElement element)
        {
            var machineStateElement = element.GetDrillRigChildElement("MachineState");

            if (machineStateElement == null) return Maybe<IredesEvent>.Nothing;

            return Maybe<IredesEvent>.Just(new IredesD65MachineStateEvent
            {
                MachineState = ParseMachineState(machineStateElement.Value),
                EventTime = element.GetDrillRigChildElementValue("EventTime").ParseInvariantDate()
            });
        }

        /// <summary>
        /// An unrecognised or empty value leaves the default IredesD65MachineState, because the
        /// TryParse result is not checked.
        /// </summary>
        private static IredesD65MachineState ParseMachineState(string elementValue)
        {
            IredesD65MachineState iredesMachineState;
            System.Enum.TryParse(elementValue, out iredesMachineState);
            return iredesMachineState;
        }
    }
}
