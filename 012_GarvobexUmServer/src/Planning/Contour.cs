/*
 * Stores an outline as points, each with X, Y and a radius that defaults to zero.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Planning;

public class Contour : Entity
{
    private readonly List<ContourPoint> _points = new List<ContourPoint>();

    public Contour()
    {
    }

    public Contour(IEnumerable<ContourLinePoint> points)
    {
        // Sequence comes from input position, so three input points get 0, 1 and 2.
        _points =
            points.Select((p, index) => new ContourPoint(index, p.X, p.Y, p.Radius))
                  .ToList();
    }

    /// <summary>
    /// Sorted on every read, so the stored order does not matter.
    /// </summary>
    public virtual IEnumerable<ContourPoint> Points => _points.OrderBy(p => p.Sequence);
}
