/*
 * Entity for a named tunnel, holding its tunnel line, drill plans, contours and the tunnel events
 * that place those items along the line. The line is stored as StartSection plus TunnelCoordinate
 * rows and rebuilt into a PlanningTunnelLine on each read of TunnelLine. A contour, a reference
 * drill plan or a drill plan with holes is appended to its list, and a TunnelEvent with a section
 * and camber is created to point at it. A drill plan without holes gets no event.
 */
using ValleVex;
using ValleVex.AcMath;
using System;
using System.Collections.Generic;
using System.Linq;
using Garvobex.Um.Core;
using ValleVex.Extensions;

namespace Garvobex.Um.Server.Planning
{
    public class Tunnel : Entity
    {
        protected Tunnel() { }

        public Tunnel(Guid id, string name, PlanningTunnelLine tunnelLine)
            : base(id)
        {
            Name = name;
            StartSection = (double)tunnelLine.StartSection;
            // Each point's index is stored as SequenceNumber so the point order can be restored
            // when the line is rebuilt.
            TunnelCoordinates = tunnelLine.Coordinates.Select((point, index) => new TunnelCoordinate(point.X, point.Y, point.Z, index)).ToList();
        }

        public string Name { get; private set; }
        private double StartSection { get; set; }
        protected internal virtual IList<TunnelCoordinate> TunnelCoordinates { get; private set; }
        /// <summary>
        /// The line is rebuilt on every access by sorting on SequenceNumber; if the stored data
        /// fails PlanningTunnelLine.Create, reading this property throws a plain Exception.
        /// </summary>
        public virtual PlanningTunnelLine TunnelLine =>
            PlanningTunnelLine.Create(
                    new SectionNumber(StartSection),
                    TunnelCoordinates.OrderBy(c => c.SequenceNumber).Select(c => new GeoSystemCoordinate(c.X, c.Y, c.Z)).ToList()
                )
                .Fold(x => x, error => throw new Exception());

        private readonly List<DrillPlan> _drillPlans = new List<DrillPlan>();
        public virtual IReadOnlyList<DrillPlan> DrillPlans => _drillPlans;

        private readonly List<Contour> _contours = new List<Contour>();
        public virtual IReadOnlyList<Contour> Contours => _contours;

        private readonly List<TunnelEvent> _tunnelEvents = new List<TunnelEvent>();
        public virtual IReadOnlyList<TunnelEvent> TunnelEvents => _tunnelEvents;

        protected virtual Level Level { get; private set; }
        /// <summary>
        /// LevelName and AreaName expose the optional links as Maybe values, which
        /// GetTunnelsHandler turns into name path segments.
        /// </summary>
        public Maybe<string> LevelName => Level.ToMaybe().Map(x => x.Name);
        protected virtual Area Area { get; private set; }
        public Maybe<string> AreaName => Area.ToMaybe().Map(x => x.Name);

        public void AddDrillPlan(string name, RigFamily rigFamily, IList<GeoSystemLine> holes)
        {
            // A plan without holes has no point from which to find a section, so it is stored
            // without a tunnel event.
            if (holes.IsEmpty())
            {
                _drillPlans.Add(new DrillPlan(name, rigFamily));
                return;
            }
            // This is the mean of the hole start points: starts at (0,0,0) and (2,4,6) give
            // (1,2,3). The tunnel pose closest to that point fixes the section and converts each
            // hole into its reference system.
            var meanHolePoint = holes.Select(hole => hole.StartPoint.ToAcPoint()).Aggregate((sum, p) => sum + p) / holes.Count;
            var tunnelPose = TunnelLine.GetPoseClosestTo(meanHolePoint.ToGeoSystemCoordinate());
            var drillPlan = new DrillPlan(name, rigFamily, holes.Select(tunnelPose.ConvertToReferenceSystem));
            _drillPlans.Add(drillPlan);
            AttachDrillPlan(drillPlan, tunnelPose.Section, 0);
        }

        /// <summary>
        /// The holes are already in reference-system form, so no pose lookup happens; section and
        /// camber come from the caller.
        /// </summary>
        public void AddRefDrillPlan(string name, RigFamily rigFamily, IList<ReferenceSystemLine> holes, double camber, SectionNumber sectionNumber)
        {
            var drillPlan = new DrillPlan(name, rigFamily, holes);
            _drillPlans.Add(drillPlan);
            AttachDrillPlan(drillPlan, sectionNumber, camber);
        }

        public void AddContour(SectionNumber section, double camber, IEnumerable<ContourLinePoint> points)
        {
            var contour = new Contour(points);
            _contours.Add(contour);
            var tunnelEvent = new TunnelEvent(section, camber);
            tunnelEvent.Attach(contour);
            _tunnelEvents.Add(tunnelEvent);
        }

        private void AttachDrillPlan(DrillPlan drillPlan, SectionNumber sectionNumber, double camber)
        {
            var tunnelEvent = new TunnelEvent(sectionNumber, camber);
            tunnelEvent.Attach(drillPlan);
            _tunnelEvents.Add(tunnelEvent);
        }
    }
}
