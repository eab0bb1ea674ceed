/*
 * Builds an operator login event when the event element has an OperatorLogin child, and returns
 * Nothing otherwise. The operator name is the element's text and the time comes from EventTime.
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesOperatorLoginXElementParser : IIredesOperatorLoginXElementParser
    {
        public Maybe<IredesEvent> Parse(XElement element)
        {
            if (element.GetDrillRigChildElement("OperatorLogin") == null) return Maybe<IredesEvent>.Nothing;

            // The presence check above uses the child lookup, while the value here is read through
            // GetDrillRigElement.
            var operatorLoginElement = element.GetDrillRigElement("OperatorLogin");
            return Maybe<IredesEvent>.Just(new IredesOperatorLoginEvent
                                    {
                                        OperatorName = operatorLoginElement.Value,
                                        EventTime = element.GetDrillRigChildElementValue("EventTime").ParseInvariantDate()
                                    });
        }
    }
}
