/*
 * Defines the concrete event kinds an event log can hold. Each is a subclass of IredesEvent that
 * adds only its own payload: machine state changes for two machine families, consumable part
 * swaps, operator and USB logins, delays, GPS quality and parameter changes.
 */
using System;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesPitViperMachineStateEvent : IredesEvent
    {
        public IredesPitViperMachineState MachineState { get; set; }
    }

    public class IredesD65MachineStateEvent : IredesEvent
    {
        public IredesD65MachineState MachineState { get; set; }
    }

    public class IredesConsumableChangedEvent : IredesEvent
    {
        public string Type { get; set; }

        public string OldPartNumber { get; set; }

        public string NewPartNumber { get; set; }
    }

    public class IredesOperatorLoginEvent : IredesEvent
    {
        public string OperatorName { get; set; }
    }

    public class IredesUsbLoginEvent : IredesEvent
    {
        public IredesAclLevel AclLevel { get; set; }

        public string UsbSerial { get; set; }
    }

    public class IredesDelayEvent : IredesEvent
    {
        public string DelayCode { get; set; }

        /// <summary>
        /// Nullable, so a delay can be recorded without a stop time.
        /// </summary>
        public DateTime? StopTime { get; set; }
    }

    /// <summary>
    /// Carries no fields of its own; the event's type alone records that a hole depth reset
    /// happened.
    /// </summary>
    public class IredesHoleDepthResetEvent : IredesEvent
    {
    }

    public class IredesGpsQualityEvent : IredesEvent
    {
        public int Quality { get; set; }
    }

    public class IredesParameterChangedEvent : IredesEvent
    {
        public string StringId { get; set; }

        public string MenuId { get; set; }

        public string DataType { get; set; }

        public string Parameter { get; set; }

        public string OldValue { get; set; }

        public string NewValue { get; set; }

        public string UsbSerial { get; set; }
    }
}
