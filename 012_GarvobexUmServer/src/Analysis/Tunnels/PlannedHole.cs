/*
 * Describes a planned drill hole by its start and end points, once as a persisted Entity in the
 * reference system and once as a plain immutable pair in the geo system.
 */
namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class PlannedHole : Entity
    {
        /// <summary>
        /// The parameterless constructor leaves both points null; only the public constructor sets
        /// them.
        /// </summary>
        protected PlannedHole() { }
        public PlannedHole(ReferenceSystemCoordinate startPoint, ReferenceSystemCoordinate endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public virtual ReferenceSystemCoordinate StartPoint { get; private set; }
        public virtual ReferenceSystemCoordinate EndPoint { get; private set; }
    }

    public class PlannedHoleInGeoSystem
    {
        public PlannedHoleInGeoSystem(GeoSystemCoordinate startPoint, GeoSystemCoordinate endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public GeoSystemCoordinate StartPoint { get; }
        public GeoSystemCoordinate EndPoint { get; }
    }
}
