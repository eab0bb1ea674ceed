using Garvobex.Um.Server.Analysis.Tunnels;

namespace Garvobex.Um.Server
{
    /// <summary>
    /// A point as it travels in requests and responses: the same three values as Coordinate3D.
    /// </summary>
    public class Coordinate : Coordinate3D
    {
        public Coordinate(double x, double y, double z) : base(x, y, z)
        {
        }
    }
}
