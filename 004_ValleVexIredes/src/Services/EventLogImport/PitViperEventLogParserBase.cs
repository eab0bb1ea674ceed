/*
 * Parses a PitViper event log root into an IredesEventLog. The GenHead header goes through the
 * injected header parser, a subclass then fills its own header, and each Event element becomes a
 * typed event. A type is picked by finding which EventCreators key names an element inside the
 * event; unmatched events fall back to the injected state event parser. Any event still lacking a
 * time afterwards gets it from the tag named by the injected format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Extensions;
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesParsing;

namespace ValleVex.Iredes.Services.EventLogImport
{
    public abstract class PitViperEventLogParserBase : XElementParserBase<IredesEventLog>
    {
        private readonly IIredesHeaderParser _iredesHeaderParser;
        private readonly IIredesEventLogFormat _iredesEventLogFormat;
        private readonly IIredesStateEventParser _iredesStateEventParser;

        /// <summary>
        /// Rebuilt at the start of every parse and filled in place by each step, including
        /// ParseSpecificHeader, which returns nothing and so must write into it.
        /// </summary>
        protected IredesEventLog IredesEventLog;

        /// <summary>
        /// Keys are element names looked for inside an event; when an event holds several of them,
        /// the first key met in the dictionary's enumeration picks the creator. Subclasses can
        /// reach and change this map.
        /// </summary>
        protected readonly Dictionary<string, Func<XElement, IredesEvent>> EventCreators;

        protected PitViperEventLogParserBase(
            IIredesHeaderParser iredesHeaderParser, 
            IIredesEventLogFormat iredesEventLogFormat,
            IIredesStateEventParser iredesStateEventParser)
        {
            _iredesHeaderParser = iredesHeaderParser;
            _iredesEventLogFormat = iredesEventLogFormat;
            _iredesStateEventParser = iredesStateEventParser;
            
            EventCreators = new Dictionary<string, Func<XElement, IredesEvent>>
            {
                {"MachineState", CreateMachineStateEvent},
                {"ConsumableChanged", CreateConsumableChangedEvent},
                {"DelayCode", CreateDelayEvent},
                {"OperatorLogin", CreateOperatorLoginEvent},
                {"ParameterChanged", CreateParameterChanged},
                {"HoleDepth", CreateHoleDepthResetEvent}
            };
        }

        public override IredesEventLog ParseWithoutErrorHandling(XElement rootElement)
        {
            // RootElement must be set before the header and event steps because they all read it,
            // and since both fields are shared, one parse must finish before another starts on the
            // same instance.
            RootElement = rootElement;
            IredesEventLog = new IredesEventLog();
            ParseCommonHeader();
            // Runs after the common header, so IredesEventLog.Header is already set when the
            // subclass fills its part.
            ParseSpecificHeader();
            ParseEvents();
            return IredesEventLog;
        }

        private void ParseCommonHeader()
        {
            var headerElement = RootElement.GetIredesElement("GenHead");
            IredesEventLog.Header = _iredesHeaderParser.ParseWithoutErrorHandling(headerElement);
        }

        private void ParseEvents()
        {
            var eventLog = RootElement.GetDrillRigElements("Event");

            IredesEventLog.Events.Clear();

            foreach (var iredesEvent in eventLog)
            {
                IredesEventLog.Events.Add(CreateEvent(iredesEvent));
            }
        }

        private IredesEvent CreateEvent(XElement iredesEventElement)
        {
            // With no matching key, FirstOrDefault yields a default pair whose Value is null, so
            // the ?? falls back to the state event parser.
            var iredesEvent = (GetEventCreator(iredesEventElement)
                               ?? CreateDefaultEvent)(iredesEventElement);

            // The typed creators in this class leave EventTime at default(DateTime), so, for
            // example, a MachineState event gets its time here from the format's tag; events that
            // already carry a time keep it.
            if (iredesEvent.EventTime == default)
            {
                var eventTimeElementTagName = _iredesEventLogFormat.EventTimeElementTagName;
                iredesEvent.EventTime = iredesEventElement.GetDrillRigChildElementValue(eventTimeElementTagName).ParseInvariantDate();
            }
            
            return iredesEvent;
        }

        private IredesEvent CreateDefaultEvent(XElement xElement)
        {
            // The throw turns an empty result from the injected parser into an exception instead
            // of a null entry in the log.
            return _iredesStateEventParser.Parse(xElement).Fold(
                (defaultEvent) => defaultEvent,
                () => throw new InvalidOperationException("IredesStateEventParser was expected to return an event, but it did not."));
        }

        private Func<XElement, IredesEvent> GetEventCreator(XElement iredesEventElement)
        {
            var eventTuple = EventCreators.FirstOrDefault(x =>
                EventElementIsOfType(iredesEventElement, x.Key));

            return eventTuple.Value;
        }

        private static bool EventElementIsOfType(XElement iredesEventElement, string type)
        {
            return iredesEventElement.GetDrillRigElement(type) != null;
        }

        private static IredesEvent CreateOperatorLoginEvent(XElement iredesEventElement)
        {
            var operatorLoginElement = iredesEventElement.GetDrillRigElement("OperatorLogin");

            // A login element with children is a USB login read from its ACLLevel and USBSerial
            // children; a text-only one holds the operator name.
            if (operatorLoginElement.HasElements)
            {
                return CreateIredesOperatorUsbLoginEvent(operatorLoginElement);
            }

            return CreateIredesOperatorLoginEvent(iredesEventElement);
        }

        private static IredesParameterChangedEvent CreateParameterChanged(XElement iredesEventElement)
        {
            var paramElement = iredesEventElement.GetDrillRigChildElement("ParameterChanged");
            var stringId = paramElement.GetDrillRigChildElementValue("StringId");
            var menuId = paramElement.GetDrillRigChildElementValue("MenuId");
            var dataType = paramElement.GetDrillRigChildElementValue("Datatype");
            var parameter = paramElement.GetDrillRigChildElementValue("Parameter");
            var oldValue = paramElement.GetDrillRigChildElementValue("OldValue");
            var newValue = paramElement.GetDrillRigChildElementValue("NewValue");
            var usbSerial = paramElement.GetDrillRigChildElementValue("USBSerial");
            // All values stay raw strings with no conversion, and the XML tag Datatype fills
            // DataType.
            return new IredesParameterChangedEvent
            {
                StringId = stringId,
                MenuId = menuId,
                DataType = dataType,
                Parameter = parameter,
                NewValue = newValue,
                OldValue = oldValue,
                UsbSerial = usbSerial
            };
        }
        
        private static IredesEvent CreateIredesOperatorUsbLoginEvent(XElement operatorLoginElement)
        {
            var aclLevelString = operatorLoginElement.GetDrillRigChildElementValue("ACLLevel");
            var usbSerial = operatorLoginElement.GetDrillRigChildElementValue("USBSerial");
            // An ACLLevel that does not parse leaves aclLevel at the enum's default value.
            Enum.TryParse(aclLevelString, out IredesAclLevel aclLevel);
            return new IredesUsbLoginEvent {UsbSerial = usbSerial, AclLevel = aclLevel};
        }
        
        private static IredesEvent CreateIredesOperatorLoginEvent(XElement operatorLoginElement)
        {
            // The caller passes the whole event element, so the name is the value of its
            // OperatorLogin element.
            var userNameString = operatorLoginElement.GetDrillRigElementValue("OperatorLogin");

            return new IredesOperatorLoginEvent {OperatorName = userNameString};
        }

        private static IredesEvent CreateConsumableChangedEvent(XElement iredesEventElement)
        {
            var consumableChangedEvent = new IredesConsumableChangedEvent();

            var consumableChangedEventElement = iredesEventElement.GetDrillRigElement("ConsumableChanged");

            consumableChangedEvent.Type = consumableChangedEventElement.GetDrillRigChildElementValue("Type");
            consumableChangedEvent.OldPartNumber = consumableChangedEventElement.GetDrillRigChildElementValue("OldPartNumber");
            consumableChangedEvent.NewPartNumber = consumableChangedEventElement.GetDrillRigChildElementValue("NewPartNumber");
            
            return consumableChangedEvent;
        }

        private static IredesEvent CreateMachineStateEvent(XElement iredesEventElement)
        {
            return new IredesPitViperMachineStateEvent
            {
                MachineState = MachineStateFromElementValue(iredesEventElement)
            };
        }

        private static IredesPitViperMachineState MachineStateFromElementValue(XElement iredesEventElement)
        {
            var machineStateString = iredesEventElement.GetDrillRigChildElementValue("MachineState");
            // An unparseable MachineState string likewise yields the enum's default value rather
            // than an error.
            Enum.TryParse(machineStateString, out IredesPitViperMachineState machineState);
            return machineState;
        }

        private static IredesEvent CreateHoleDepthResetEvent(XElement iredesEventElement)
        {
            // The event has no fields of its own; its time is filled in by CreateEvent.
            return new IredesHoleDepthResetEvent();
        }

        protected abstract void ParseSpecificHeader();

        /// <summary>
        /// Called for events holding a DelayCode element; CreateEvent still sets the time if the
        /// result leaves EventTime at its default.
        /// </summary>
        protected abstract IredesEvent CreateDelayEvent(XElement iredesEventElement);
    }
}
