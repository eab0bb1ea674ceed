/*
 * Turns elements of a Pit Viper event log in format 1.2 into IredesEvent objects. It registers a
 * creator for each element name on the inherited EventCreators table, adding to the header, delay
 * and state handling of the base parser. Four proximity-detection names share one builder, which
 * differs only in the child element it reads and the ProximityEventType it stores. ECM faults go
 * to an injected parser, and tag MAC addresses go through an injected validator that can abort
 * parsing with an exception. This format's specific header fields come from the Iredes namespace,
 * while event fields come from the drill-rig namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

using ValleVex;
using ValleVex.Iredes.Entities;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.EventLogImport;
using ValleVex.Iredes.Services.IredesParsing;
using ValleVex.Utils;

namespace Atlas.Sm.Domain.Services.EventLogImport
{
    public class PitViperEventLog_1_2_Parser : PitViperEventLogParserBase, IPitViperEventLog_1_2_Parser
    {
        /// <summary>
        /// The proximity names are used twice: as keys in EventCreators and as the child element
        /// whose ON/OFF text gives the event state.
        /// </summary>
        private const string ProximityTagInStopZone = "PDTagInStopZone";
        private const string ProximityTagInWarningZone = "PDTagInWarningZone";
        private const string ProximityTagNotActive = "PDNotActive";
        private const string ProximityTagCommunicationFailure = "PDCommFailure";
        private readonly IIredesPitViperEcmFaultXElementParser _iredesPitViperEcmFaultXElementParser;
        private readonly IMacAddressValidator _macAddressValidator;

        public PitViperEventLog_1_2_Parser(IIredesHeaderParser iredesHeaderParser, IIredesEventLog_1_2_Format iredesEventLog_1_2_Format, IIredesPitViperEcmFaultXElementParser iredesPitViperEcmFaultXElementParser, IIredes_1_2_StateEventParser iredes_1_2_StateEventParser, IMacAddressValidator macAddressValidator)
            : base(iredesHeaderParser, iredesEventLog_1_2_Format, iredes_1_2_StateEventParser)
        {
            _iredesPitViperEcmFaultXElementParser = iredesPitViperEcmFaultXElementParser;
            _macAddressValidator = macAddressValidator;
            // Each key is an event element name, and the paired method builds the event for that
            // element. Registering in the constructor means the table is complete before any
            // element is parsed.
            EventCreators.Add("GpsQuality", CreateGpsQuality);
            EventCreators.Add("ECMFault", CreateEcmFault);
            EventCreators.Add("StbStateTransition", CreateStbStateTransition);
            EventCreators.Add(ProximityTagInStopZone, CreateProximityDetectionStopZoneEvent);
            EventCreators.Add(ProximityTagInWarningZone, CreateProximityDetectionWarningZoneEvent);
            EventCreators.Add(ProximityTagNotActive, CreateProximityDetectionFault);
            EventCreators.Add(ProximityTagCommunicationFailure, CreateProximityDetectionCommunicationFailure);
        }

        private IredesEvent CreateProximityDetectionStopZoneEvent(XElement element)
        {
            return CreateProximityDetectionEvent(element, ProximityTagInStopZone, ProximityEventType.StopZone);
        }

        private IredesEvent CreateProximityDetectionWarningZoneEvent(XElement element)
        {
            return CreateProximityDetectionEvent(element, ProximityTagInWarningZone, ProximityEventType.WarningZone);
        }

        private IredesEvent CreateProximityDetectionFault(XElement element)
        {
            return CreateProximityDetectionEvent(element, ProximityTagNotActive, ProximityEventType.Fault);
        }

        private IredesEvent CreateProximityDetectionCommunicationFailure(XElement element)
        {
            return CreateProximityDetectionEvent(element, ProximityTagCommunicationFailure, ProximityEventType.CommunicationFailure);
        }

        /// <summary>
        /// header names the child that carries the ON/OFF value. For example, a PDTagInStopZone
        /// element yields a StopZone event whose State comes from its PDTagInStopZone child. The
        /// time comes from EventTime, and the optional tag MAC address and group are added last.
        /// </summary>
        private IredesEvent CreateProximityDetectionEvent(XElement element, string header, ProximityEventType eventType)
        {
            var proximityDetectionEvent = new IredesProximityDetectionEvent();
            var valueElement = element.GetDrillRigElement(header);
            proximityDetectionEvent.State = ConvertProximityDetectionEventState(valueElement.Value);
            proximityDetectionEvent.EventTime = element.GetDrillRigElement("EventTime").Value.ParseInvariantDate();
            proximityDetectionEvent.ProximityEventType = eventType;
            proximityDetectionEvent.TagMacAddress = GetTagMacAddress(element);
            proximityDetectionEvent.TagGroup = GetTagGroup(element);
            return proximityDetectionEvent;
        }

        private static Maybe<string> GetTagGroup(XElement element)
        {
            // Map reads the element's text only when the Maybe holds a value.
            var tagGroup = element.GetDrillRigElement("TagGroup").ToMaybe();
            return tagGroup.Map(tagGroupElement => tagGroupElement.Value);
        }

        private Maybe<string> GetTagMacAddress(XElement element)
        {
            var tagMacAddressElement = element.GetDrillRigElement("TagMACAddress");
            // A missing TagMACAddress is allowed and yields Nothing. One that is present but
            // invalid stops the event with InvalidMacAddressException instead of being stored.
            if (tagMacAddressElement == null)
            {
                return Maybe<string>.Nothing;
            }
            var value = tagMacAddressElement.Value;
            if (!_macAddressValidator.Validate(value))
            {
                throw new InvalidMacAddressException();
            }
            return Maybe<string>.Just(value);
        }

        private static IredesEventState ConvertProximityDetectionEventState(string value)
        {
            // Upper-casing makes the lookup case-insensitive, so "on", "On" and "ON" all give On.
            // Any text other than on or off throws KeyNotFoundException from the indexer.
            var eventStates = new Dictionary<string, IredesEventState> { { "ON", IredesEventState.On }, { "OFF", IredesEventState.Off } };
            return eventStates[value.ToUpperInvariant()];
        }

        /// <summary>
        /// This format takes ReportId and the log start and end times from the Iredes namespace,
        /// not from the drill-rig namespace.
        /// </summary>
        protected override void ParseSpecificHeader()
        {
            IredesEventLog.ReportId = RootElement.GetIredesElementValue("ReportId");
            IredesEventLog.StartLogTime = RootElement.GetIredesElementValue("StartLogTime").ParseInvariantDate();
            IredesEventLog.EndLogTime = RootElement.GetIredesElementValue("EndLogTime").ParseInvariantDate();
        }

        protected override IredesEvent CreateDelayEvent(XElement iredesEventElement)
        {
            IredesDelayEvent delayEvent = new IredesDelayEvent();

            // DelayCode comes in two shapes. With a Type child, it carries the code plus StartTime
            // and StopTime, which become EventTime and StopTime. Without one, its own text is the
            // code and no times are set.
            var delayCodeElement = iredesEventElement.GetDrillRigElement("DelayCode");
            var typeElement = delayCodeElement.GetDrillRigChildElement("Type");
            if (typeElement != null)
            {
                delayEvent.DelayCode = typeElement.Value;
                delayEvent.StopTime = delayCodeElement.GetDrillRigChildElementValue("StopTime").ParseInvariantDate();
                delayEvent.EventTime = delayCodeElement.GetDrillRigChildElementValue("StartTime").ParseInvariantDate();
            }
            else
            {
                delayEvent.DelayCode = delayCodeElement.Value;

            }
            return delayEvent;
        }

        private static IredesGpsQualityEvent CreateGpsQuality(XElement iredesEventElement)
        {
            // The GpsQuality text is parsed as an invariant-culture integer, so "3" gives Quality
            // 3.
            var gpsQuality = iredesEventElement.GetDrillRigChildElementValue("GpsQuality").ParseIntInvariant();
            return new IredesGpsQualityEvent()
            {
                Quality = gpsQuality
            };
        }

        private IredesEvent CreateEcmFault(XElement element)
        {
            return _iredesPitViperEcmFaultXElementParser.Parse(element);
        }

        private IredesEvent CreateStbStateTransition(XElement element)
        {
            // The state is kept as the raw element text, with no mapping to an enum.
            var stbStateTransition = new IredesStbStateTransition();
            var valueElement = element.GetDrillRigChildElement("StbStateTransition");
            stbStateTransition.State = valueElement.Value;
            return stbStateTransition;
        }
    }
}
