/*
 * Interpolates Point3D values over a section table, combining points with Point3D.Add and scaling
 * by multiplication.
 */
using System.Collections.Generic;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class Point3DTableInterpolator : TableInterpolator<Point3D>
	{
		public Point3DTableInterpolator(List<Point> lineTable) : base(lineTable, Point3D.Add, (x, y) => x * y)
		{
		}
	}
}
