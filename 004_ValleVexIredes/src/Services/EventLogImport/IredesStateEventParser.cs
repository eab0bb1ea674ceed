/*
 * Builds a state event from an event element whose first child names the event and holds its
 * state. The event time comes from a tag chosen by the injected format, and depth, cradle
 * position, hole name, serial number and drill plan id are added when present.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public abstract class IredesStateEventParser : IIredesXElementParser
    {
        private readonly IIredesEventLogFormat _iredesEventLogFormat;

        protected IredesStateEventParser(IIredesEventLogFormat iredesEventLogFormat)
        {
            _iredesEventLogFormat = iredesEventLogFormat;
        }

        public Maybe<IredesEvent> Parse(XElement element)
        {
            var iredesEvent = new IredesStateEvent();

            // First() throws when the event element has no children; the first child's local name
            // becomes Name and its text becomes the state.
            var firstElement = element.Elements().First();

            iredesEvent.Name = firstElement.Name.LocalName;
            iredesEvent.EventState = ParseIredesStateEventState(firstElement);
            // Only this tag name differs between formats, and it is all that the versioned
            // subclasses supply.
            iredesEvent.EventTime = element.GetDrillRigChildElementValue(_iredesEventLogFormat.EventTimeElementTagName).ParseInvariantDate();

            var depthElement = element.GetDrillRigChildElement("Depth");

            // Each optional child is copied only when present, so absent ones leave the property
            // at its default.
            if (depthElement != null)
            {
                iredesEvent.Depth = depthElement.Value.ParseInvariantDouble();
            }

            var cradlePosElement = element.GetDrillRigChildElement("CradlePos");

            if (cradlePosElement != null)
            {
                iredesEvent.CradlePos = cradlePosElement.Value.ParseInvariantDouble();
            }

            var holeNameElement = element.GetDrillRigChildElement("HoleName");

            if (holeNameElement != null)
            {
                iredesEvent.HoleName = holeNameElement.Value;
            }

            var opsSerialNumberElement = element.GetDrillRigChildElement("OpsSerialNumber");

            if (opsSerialNumberElement != null)
            {
                iredesEvent.OpsSerialNumber = opsSerialNumberElement.Value;
            }

            var drillPlanIdElement = element.GetDrillRigChildElement("DrillPlanId");

            if (drillPlanIdElement != null)
            {
                iredesEvent.DrillPlanId = drillPlanIdElement.Value;
            }

            // Always returns a value, never an empty Maybe.
            return Maybe<IredesEvent>.Just(iredesEvent);
        }

        private static IredesEventState ParseIredesStateEventState(XElement eventTypeElement)
        {
            var eventValue = eventTypeElement.Value;
            // A value that matches no IredesEventState name or number leaves the enum's default
            // value.
            Enum.TryParse(eventValue, out IredesEventState iredesEventState);
            return iredesEventState;
        }
    }
}
