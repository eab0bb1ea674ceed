/*
 * Builds a delay event from a DelayCode element, or returns Nothing when there is none. It handles
 * two shapes. If DelayCode has a Type child, the code is that child's text, the event time is
 * DelayCode/StartTime and the stop time is DelayCode/StopTime. Otherwise the code is DelayCode's
 * own text, the time is the event's EventTime, and StopTime stays unset.
 */
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using System;
using System.Xml.Linq;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public class IredesDelayXElementParser : IIredesDelayXElementParser
    {
        public Maybe<IredesEvent> Parse(XElement element)
        {
            var delayCodeElement = element.GetDrillRigElement("DelayCode");

            if (delayCodeElement == null) return Maybe<IredesEvent>.Nothing;

            return GetTypeElement(delayCodeElement)
                .Fold(typeElement => Maybe<IredesEvent>.Just(new IredesDelayEvent()
                {
                    DelayCode = typeElement.Value,
                    StopTime = delayCodeElement.GetDrillRigChildElementValue("StopTime").ParseInvariantDate(),
                    EventTime = delayCodeElement.GetDrillRigChildElementValue("StartTime").ParseInvariantDate()
                }),
                    () => Maybe<IredesEvent>.Just(new IredesDelayEvent()
                    {
                        DelayCode = delayCodeElement.Value,
                        EventTime = element.GetDrillRigChildElementValue("EventTime").ParseInvariantDate()
                    }));
        }

        /// <summary>
        /// Wraps the possibly null Type child in a Maybe so the Fold above can choose between the
        /// two delay shapes.
        /// </summary>
        private static Maybe<XElement> GetTypeElement(XElement delayCodeElement)
        {
            return delayCodeElement.GetDrillRigChildElement("Type").ToMaybe();
        }
    }
}
