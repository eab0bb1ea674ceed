/*
 * Builds an ECM fault event when the event element has an EcmFaultCode child, and otherwise
 * returns Nothing so the caller can try another parser. Status, Spn and Fmi are read from that
 * child, while EventTime comes from the outer event element.
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesD65EcmFaultCodeXElementParser : IIredesD65EcmFaultCodeXElementParser
    {
        public Maybe<IredesEvent> Parse(XElement element)
        {
            var ecmFaultCodeEvent = new IredesEcmFault();
            var faultCodeElement = element.GetDrillRigChildElement("EcmFaultCode");

            if (faultCodeElement == null) return Maybe<IredesEvent>.Nothing;

            ecmFaultCodeEvent.EventState = ParseIredesEventState(faultCodeElement);
            ecmFaultCodeEvent.Spn = faultCodeElement.GetDrillRigChildElementValue("Spn").ParseIntInvariant();
            ecmFaultCodeEvent.Fmi = faultCodeElement.GetDrillRigChildElementValue("Fmi").ParseIntInvariant();
            ecmFaultCodeEvent.EventTime = element.GetDrillRigChildElementValue("EventTime").ParseInvariantDate();
            return Maybe<IredesEvent>.Just(ecmFaultCodeEvent);
        }

        /// <summary>
        /// The TryParse result is ignored, so a missing or unrecognised Status yields the enum's
        /// default value instead of failing. This overload of Enum.TryParse compares names
        /// case-sensitively.
        /// </summary>
        private static IredesEventState ParseIredesEventState(XElement iredesEventElement)
        {
            IredesEventState iredesEventState;
            System.Enum.TryParse(iredesEventElement.GetDrillRigChildElementValue("Status"), out iredesEventState);
            return iredesEventState;
        }
    }
}
