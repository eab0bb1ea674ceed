using System.Collections.Generic;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// A surface's points and triangular faces, with coordinates in file order like breaklines.
    /// </summary>
    public class Surface
    {
        public Surface(List<AcPoint> points, List<AcTriangle> faces)
        {
            Points = points;
            Faces = faces;
        }

        public IReadOnlyList<AcPoint> Points { get; }
        public IReadOnlyList<AcTriangle> Faces { get; }
    }
}
