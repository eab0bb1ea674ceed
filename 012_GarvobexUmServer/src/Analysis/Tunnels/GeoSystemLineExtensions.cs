/*
 * Converts a geo-system line to a Line3D by turning both of its endpoints into 3D points.
 */
using Garvobex.Um.Core;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public static class GeoSystemLineExtensions
    {
        public static Line3D ToLine3D(this GeoSystemLine line)
        {
            return new Line3D(line.StartPoint.ToPoint3D(), line.EndPoint.ToPoint3D());
        }
    }
}
