/*
 * Loads a tunnel together with its events and the points of its contours. It then builds a
 * GetTunnelResult from four parts: the tunnel line's start section and coordinates, one section
 * for each event that has an attached contour, and the widest X span over the contours. The
 * injected IArcSplitter turns each contour's points into plain 2D coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValleVex;
using Microsoft.EntityFrameworkCore;
using MaybeExtensions = ValleVex.MaybeExtensions;

namespace Garvobex.Um.Server.Planning.GetTunnel
{
    public class GetTunnelHandler : IGetTunnelHandler
    {
        private readonly PlanningContext _context;
        private readonly IArcSplitter _arcSplitter;

        public GetTunnelHandler(PlanningContext context, IArcSplitter arcSplitter)
        {
            _context = context;
            _arcSplitter = arcSplitter;
        }

        public async Task<Result<GetTunnelResult>> Handle(Guid id)
        {
            var tunnel = await _context.Tunnels
                .Include(x => x.TunnelEvents)
                .Include($"{nameof(Tunnel.Contours)}.{nameof(Contour.Points)}")
                .SingleOrDefaultAsync(x => x.Id == id);

            if (tunnel is null)
            {
                return Result<GetTunnelResult>.Error(Error.TunnelNotFound);
            }

            return new GetTunnelResult(tunnel.Id, (double)tunnel.TunnelLine.StartSection,
                tunnel.TunnelLine.Coordinates.Select(x => x.ToCoordinate()),
                CreateSections(tunnel.TunnelEvents).ToList(),
                GetTunnelWidth(tunnel.TunnelEvents)).ToOk();
        }

        private IEnumerable<GetTunnelResult.Section> CreateSections(IEnumerable<TunnelEvent> events)
        {
            // Events are sorted by section before Choose keeps those with a contour, so the
            // sections come out in ascending order.
            return events
                .OrderBy(e => e.Section)
                .Choose(e => e.AttachedContour.Map(contour =>
                    new GetTunnelResult.Section((double)e.Section, e.Camber, CreateContour(contour))));
        }

        private GetTunnelResult.Contour CreateContour(Contour contour)
        {
            var arcs = contour.Points
                .Select(p => new ArcPoint(p.X, p.Y, p.Radius, true))
                .ToList();
            var points = _arcSplitter.SplitArcs(arcs).Select(p => p.ToCoordinate2D());

            return new GetTunnelResult.Contour(points);
        }

        private static double GetTunnelWidth(IEnumerable<TunnelEvent> tunnelEvents)
        {
            // The width is the largest X extent of any contour; for example, points at X -2.5 and
            // 3.0 give a span of 5.5. Contours without points are dropped, and DefaultIfEmpty(0)
            // makes the result 0 instead of throwing when no contours remain.
            return tunnelEvents
                .Choose(t => t.AttachedContour.Map(c => c.Points.ToList()))
                .Where(points => points.Any())
                .Select(points => points.Max(x => x.X) - points.Min(x => x.X))
                .DefaultIfEmpty(0)
                .Max();
        }
    }
}
