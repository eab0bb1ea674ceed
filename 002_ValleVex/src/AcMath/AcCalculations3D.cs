/*
 * Static geometry helpers over AcPoint vectors cover plane side tests, projections, angles, axis
 * rotations, ray/plane intersection and circular arc measures. A plane is passed either as an
 * AcLine, whose StartPoint lies in the plane and whose DeltaLine is the normal, or as an AcPlane,
 * which the overloads unpack into that point and normal. The side and intersection tests build on
 * the sign of the dot product between the normal and the offset from the plane point. No state is
 * shared, so calls can come in any order.
 */
namespace ValleVex.AcMath
{
	public class AcCalculations3D
	{
		/// <summary>
		/// Positive dot product means the point lies on the side the normal points to; the normal
		/// need not be unit length since only the sign is used.
		/// </summary>
		public static bool IsPointAbovePlane(AcPoint point, AcLine planeNormal)
		{
			return ((point - planeNormal.StartPoint).DotProduct(planeNormal.DeltaLine) > 0);
		}

		public static bool IsPointInPlane(AcPoint point, AcLine planeNormal)
		{
			return ((point - planeNormal.StartPoint).DotProduct(planeNormal.DeltaLine) == 0);
		}

		public static bool IsPointAboveOrInPlane(AcPoint point, AcLine planeNormal)
		{
			return (IsPointInPlane(point, planeNormal) || IsPointAbovePlane(point, planeNormal));
		}

		public static double GetDistance(AcPoint p1, AcPoint p2)
		{
			double dx = p2.X - p1.X;
			double dy = p2.Y - p1.Y;
			double dz = p2.Z - p1.Z;
			return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public static AcPoint ProjectPointToPlane(AcLine planeNormal, AcPoint pointToProject)
		{
			return ProjectPointToPlane(planeNormal.StartPoint, planeNormal.DeltaLine, pointToProject);
		}

		/// <summary>
		/// Subtracts the point's component along the unit normal; e.g. plane through origin with
		/// normal (0,0,2) and point (1,2,5): dot is 5, so the result is (1,2,0).
		/// </summary>
		public static AcPoint ProjectPointToPlane(AcPoint pointInPlane, AcPoint normalVector, AcPoint pointToProject)
		{
			normalVector = normalVector.Normalize();

			AcPoint pointToPlane = pointToProject - pointInPlane;

			AcPoint scaledToNormal = normalVector.DotProduct(pointToPlane) * normalVector;

			return pointToProject - scaledToNormal;
		}

		/// <summary>
		/// The signed length |v|·cos θ is laid along the target; e.g. (3,4,0) onto (1,0,0) gives
		/// cos θ = 0.6, length 3, so (3,0,0).
		/// </summary>
		public static AcPoint ProjectVectorToAnotherVector(AcPoint vectorToProject, AcPoint vectorToProjectOnto)
		{
			double angle = CalculateAngleBetweenVectors(vectorToProject, vectorToProjectOnto);
			return vectorToProjectOnto.NormalizeToLength(vectorToProject.Length * System.Math.Cos(angle));
		}

		/// <summary>
		/// For each corner, the point must not lie behind it along the edge leaving that corner;
		/// points on a boundary pass because of the &gt;= tests.
		/// </summary>
		public static bool IsPointInRectangularRay(AcPoint point, AcRectangularRay rectangularRay)
		{
			AcPoint ab = rectangularRay.Point2 - rectangularRay.Point1;
			AcPoint bc = rectangularRay.Point3 - rectangularRay.Point2;
			AcPoint cd = rectangularRay.Point4 - rectangularRay.Point3;
			AcPoint da = rectangularRay.Point1 - rectangularRay.Point4;

			AcPoint toPoint1 = point - rectangularRay.Point1;
			AcPoint toPoint2 = point - rectangularRay.Point2;
			AcPoint toPoint3 = point - rectangularRay.Point3;
			AcPoint toPoint4 = point - rectangularRay.Point4;

			return ab.DotProduct(toPoint1) >= 0 &&
				   bc.DotProduct(toPoint2) >= 0 &&
				   cd.DotProduct(toPoint3) >= 0 &&
				   da.DotProduct(toPoint4) >= 0;
		}

		public static double CalculateAngleBetweenVectors(AcPoint v1, AcPoint v2)
		{
			// A zero-length vector divides by zero here, which yields NaN.
			double cos = v1.DotProduct(v2) / (v1.Length * v2.Length);
			if (System.Math.Abs(cos) > 1)
			{
				// fixing rounding error
				cos = System.Math.Round(cos, 6);
			}
			// Acos returns NaN outside [-1, 1], which is why slight overshoots such as
			// 1.0000000002 are rounded back to 1 first.
			return System.Math.Acos(cos);
		}

		public static double GetVerticalAngleBetweenPoints(AcPoint point1, AcPoint point2)
		{
			double heightDifference = point2.Z - point1.Z;
			point1.Z = 0;
			point2.Z = 0;
			// Elevation in radians, dz over horizontal distance; equal horizontal positions give
			// ±π/2, or NaN when dz is also 0.
			return System.Math.Atan(heightDifference / GetDistance(point1, point2));
		}

		/// <summary>
		/// Right-handed rotations: positive angles turn counterclockwise seen from the positive
		/// axis, e.g. Z by π/2 maps (1,0,0) to (0,1,0).
		/// </summary>
		public static AcPoint RotatePointAroundXAxis(AcPoint point, double angleInRadians)
		{
			return new AcPoint
			{
				X = point.X,
				Y = System.Math.Cos(angleInRadians) * point.Y - System.Math.Sin(angleInRadians) * point.Z,
				Z = System.Math.Sin(angleInRadians) * point.Y + System.Math.Cos(angleInRadians) * point.Z
			};
		}

		public static AcPoint RotatePointAroundYAxis(AcPoint point, double angleInRadians)
		{
			return new AcPoint
			{
				X = System.Math.Cos(angleInRadians) * point.X + System.Math.Sin(angleInRadians) * point.Z,
				Y = point.Y,
				Z = -System.Math.Sin(angleInRadians) * point.X + System.Math.Cos(angleInRadians) * point.Z
			};
		}

		public static AcPoint RotatePointAroundZAxis(AcPoint point, double angleInRadians)
		{
			return new AcPoint
			{
				X = System.Math.Cos(angleInRadians) * point.X - System.Math.Sin(angleInRadians) * point.Y,
				Y = System.Math.Sin(angleInRadians) * point.X + System.Math.Cos(angleInRadians) * point.Y,
				Z = point.Z
			};
		}

		public static bool AreVectorsParallell(AcPoint v1, AcPoint v2)
		{
			// The threshold is absolute, so the result depends on vector lengths; opposite
			// directions and zero vectors also count as parallel.
			return (v1.CrossProduct(v2).Length < 0.000001);
		}

		public static double GetSmallestAngleBetweenVectors(AcPoint v1, AcPoint v2)
		{
			double v1Length = v1.Length;
			double v2Length = v2.Length;
			// Degenerate vectors report 0 instead of NaN; otherwise the clamped cosine keeps the
			// result in [0, π].
			if (v1Length == 0.0 || v2Length == 0.0)
			{
				return 0.0;
			}

			double cos = v1.DotProduct(v2) / v1.Length / v2.Length;
			if (cos > 1.0)
			{
				cos = 1.0;
			}

			if (cos < -1.0)
			{
				cos = -1.0;
			}

			return System.Math.Acos(cos);
		}

		public static bool IsLineIntersectingPlane(AcLine line, AcLine planeNormal)
		{
			bool startPointAbovePlane = IsPointAbovePlane(line.StartPoint, planeNormal);
			bool endPointAbovePlane = IsPointAbovePlane(line.EndPoint, planeNormal);
			bool startPointInPlane = IsPointInPlane(line.StartPoint, planeNormal);
			bool endPointInPlane = IsPointInPlane(line.EndPoint, planeNormal);

			// Treats the line as a segment: true when its endpoints fall on opposite sides or
			// either one lies exactly in the plane.
			return ((startPointAbovePlane != endPointAbovePlane) || startPointInPlane || endPointInPlane);
		}

		public static bool IsLineIntersectingPlane(AcLine line, AcPlane plane)
		{
			return IsLineIntersectingPlane(line, plane.NormalLine);
		}

		public static bool IsRayIntersectingPlane(AcPoint ray, AcPoint planeNormalDirection)
		{
			// plane.	p . n = ( p - ep) . n = 0 where:
			// p is a point in the plane,
			// ep is a position on the plane
			// n is the plane normal

			// Line.	p = lp + t * ld where:
			// p is a point on the line, parametrized by the rational numbers t, 
			// lp is any position on the line
			// ld is the line's direction vector

			// We can substitute the second expression into the first, and get:

			// ( (lp + t * ld) - ep ) . n = 0 
			// Rearranging gives us, assuming ld . n != 0:

			// t = ( ( ep - lp) . n ) / ( ld . n )
			// Then just plug t into the line definition earlier.

			// in our case lp == ep, so we can assume that the ray is intersecting the plane if:
			// dotProduct > 0

			return (System.Math.Abs(ray.DotProduct(planeNormalDirection)) > 0.0000001);
		}

		public static AcPoint GetIntersectionPointBetweenRayAndPlane(AcLine ray, AcPlane plane)
		{
			return GetIntersectionPointBetweenRayAndPlane(ray, plane.PointInPlane, plane.Normal);
		}

		public static AcPoint GetIntersectionPointBetweenRayAndPlane(AcLine ray, AcLine planeNormalLine)
		{
			return GetIntersectionPointBetweenRayAndPlane(ray, planeNormalLine.StartPoint, planeNormalLine.DeltaLine);
		}

		public static AcPoint GetIntersectionPointBetweenRayAndPlane(AcLine ray, AcPoint pointInPlane, AcPoint planeNormal)
		{
			// The parameter is not limited to [0, 1]; e.g. start (0,0,2), delta (0,0,-4), plane at
			// origin with normal (0,0,1) gives t = 0.5 and (0,0,0). A delta parallel to the plane
			// divides by zero.
			double time = (planeNormal.DotProduct(pointInPlane - ray.StartPoint) / planeNormal.DotProduct(ray.DeltaLine));
			return ray.StartPoint + time * ray.DeltaLine;
		}

		public static AcLine ProjectLineToXyPlane(AcLine line)
		{
			AcPoint startPoint = line.StartPoint;
			startPoint.Z = 0;
			AcPoint endPoint = line.EndPoint;
			endPoint.Z = 0;
			return new AcLine(startPoint, endPoint);
		}

		/// <summary>
		/// Calculates the area of circular segment between point1 and point2.
		/// </summary>
		public static double CalculateCircularSegmentArea(AcPoint point1, AcPoint point2, double radius)
		{
			if (radius <= 0)
			{
				return 0;
			}
			double distance = GetDistance(point1, point2);

			// This is the angle between the chord and a radius; the sector angle below is π minus
			// twice it. E.g. r = 1, d = √2: π/4, sector π/2, area ≈ 0.285. A chord longer than the
			// diameter gives NaN.
			double centralAngle = System.Math.Acos(distance / (2 * radius));

			double circularSectorAngle = 2 * (System.Math.PI / 2 - centralAngle);

			return System.Math.Pow(radius, 2) / 2 * (circularSectorAngle - System.Math.Sin(circularSectorAngle));
		}

		public static double GetArcLength(AcPoint point1, AcPoint point2, double radius)
		{
			double distance = GetDistance(point1, point2);
			// Arc length is the same sector angle times the radius; when no such arc exists the
			// chord length is returned instead.
			if (radius > 0 && radius >= distance / 2)
			{
				double angle = System.Math.Acos(distance / (2 * radius));
				return 2 * (System.Math.PI / 2 - angle) * radius;
			}
			else
			{
				return distance;
			}
		}
	}
}
