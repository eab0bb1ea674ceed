/*
 * A 3D line with conversions to and from 2D lines and AcLine, dropping or adding Z while keeping
 * the start and end points in order.
 */
using ValleVex.AcMath;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
    public class Line3D
    {
        public Point3D StartPoint { get; }
        public Point3D EndPoint { get; }

        public Line3D(Point3D startPoint, Point3D endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }
    }

    public static class Line3DExtensions
    {
        public static Line2D ProjectOnXYPlane(this Line3D line)
        {
            return new Line2D(line.StartPoint.ProjectOnXYPlane(), line.EndPoint.ProjectOnXYPlane());
        }

        /// <summary>
        /// Separate start and end heights let a flattened line be lifted back with its original Z
        /// values, as BoltHoleContourProjector does.
        /// </summary>
        public static Line3D ToLine3D(this Line2D line, double startZ, double endZ)
        {
            return new Line3D(line.Point1.ToPoint3D(startZ), line.Point2.ToPoint3D(endZ));
        }

        /// <summary>
        /// Converts each end point in turn; ToLine3D(AcLine) reverses the conversion.
        /// </summary>
        public static AcLine ToAcLine(this Line3D line)
        {
            return new AcLine(line.StartPoint.ToAcPoint(), line.EndPoint.ToAcPoint());
        }

        public static Line3D ToLine3D(this AcLine line)
        {
            return new Line3D(line.StartPoint.ToPoint3D(), line.EndPoint.ToPoint3D());
        }
    }
}
