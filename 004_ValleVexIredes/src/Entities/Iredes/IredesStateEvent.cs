namespace ValleVex.Iredes.Entities.Iredes
{
    /// <summary>
    /// An event that no dedicated parser handles: the name and state of its first element, plus
    /// the optional fields, which stay null when absent.
    /// </summary>
    public class IredesStateEvent : IredesEvent
    {
        public string Name { get; set; }
        public IredesEventState EventState { get; set; }
        public double? Depth { get; set; }
        public double? CradlePos { get; set; }
        public string HoleName { get; set; }
        public string OpsSerialNumber { get; set; }
        public string DrillPlanId { get; set; }
    }
}
