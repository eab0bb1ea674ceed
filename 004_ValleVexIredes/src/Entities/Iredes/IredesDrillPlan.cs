/*
 * Collects what is read from one drill plan: header, position data, plan-level figures, planned
 * holes and geofence line segments. The constructor gives Header and PositionData non-null
 * defaults. Holes and segments live in private lists that callers can only append to through
 * AddHole and AddGeofenceLineSegment, and read back as sequences in insertion order.
 */
using System;
using System.Collections.Generic;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesDrillPlan
    {
        /// <summary>
        /// Neither list checks for null or duplicate entries; each Add call appends exactly what it
        /// is given.
        /// </summary>
        private readonly IList<IredesDrillPlanHole> _holes;
        private readonly IList<IredesGeofenceLineSegment> _geofenceLineSegments;

        public IredesDrillPlan()
        {
            _holes = new List<IredesDrillPlanHole>();
            _geofenceLineSegments = new List<IredesGeofenceLineSegment>();
            PositionData = new PositionData();
            Header = new IredesHeader();
        }

        public IredesHeader Header { get; set; }

        public PositionData PositionData { get; set; }

        public string PlanId { get; set; }

        public string Name { get; set; }

        public string Comment { get; set; }

        public string SiteName { get; set; }

        public string WorkOrderName { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? StopDate { get; set; }

        public double? Area { get; set; }

        public double? CubicMass { get; set; }

        public double? Tons { get; set; }

        public double? AverageFaceHeight { get; set; }

        public bool Done { get; set; }

        public double? FirstRowBurden { get; set; }

        public double? SecondToNthRowBurden { get; set; }

        public double? Spacing { get; set; }

        /// <summary>
        /// Exposes the live list, so holes added later appear in an existing sequence; adding while
        /// it is being enumerated throws.
        /// </summary>
        public IEnumerable<IredesDrillPlanHole> Holes => _holes;

        public IEnumerable<IredesGeofenceLineSegment> GeofenceLineSegments => _geofenceLineSegments;

        public void AddHole(IredesDrillPlanHole hole)
        {
            _holes.Add(hole);
        }

        public void AddGeofenceLineSegment(IredesGeofenceLineSegment iredesGeofenceLineSegment)
        {
            _geofenceLineSegments.Add(iredesGeofenceLineSegment);
        }
    }
}
