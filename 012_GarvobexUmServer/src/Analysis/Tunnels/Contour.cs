/*
 * An ordered contour where each added point takes the next sequence number, starting at 0, and
 * Points returns the points sorted by that number.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class Contour : Entity
    {
        private readonly List<ContourPoint> _points = new List<ContourPoint>();

        public Contour()
        {
            
        }

        public virtual IEnumerable<ContourPoint> Points => _points.OrderBy(p => p.Sequence);

        public void AddPoint(double x, double y, double radius = 0)
        {
            var sequence = _points.Count;
            _points.Add(new ContourPoint(sequence, x, y, radius));
        }
    }
}
