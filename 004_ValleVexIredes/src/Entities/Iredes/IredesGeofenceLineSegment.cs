/*
 * Represents one straight geofence edge by an id and two end points; the private setters fix all
 * three once the segment is built.
 */
using ValleVex.AcMath;

namespace ValleVex.Iredes.Entities.Iredes
{
    public class IredesGeofenceLineSegment
    {
        public IredesGeofenceLineSegment(int id, AcPoint startPoint, AcPoint endPoint)
        {
            Id = id;
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public int Id { get; private set; }

        public AcPoint StartPoint { get; private set; }

        public AcPoint EndPoint { get; private set; }
    }
}
