using System;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Profile.Welneno
{
	/// <summary>
	/// Delaunay triangulation (Bowyer-Watson) of scattered points, interpolating f linearly inside
	/// each triangle.
	/// </summary>
	public class ClassTriangulation2D
	{
		private List<TrianglePoint> _Points = new List<TrianglePoint>();
		private List<Int32[]> _Triangles = new List<Int32[]>();

		/// <summary>
		/// Repeated (x, y) positions are taken once; fewer than three distinct points, or points on
		/// one line, give no triangles.
		/// </summary>
		public void Create(List<TrianglePoint> points)
		{
			_Points = new List<TrianglePoint>();
			foreach (var p in points)
			{
				if (!_Points.Exists(q => q.x == p.x && q.y == p.y))
					_Points.Add(p);
			}

			_Triangles = new List<Int32[]>();
			Int32 n = _Points.Count;
			if (n < 3)
				return;

			Double minX = Double.MaxValue, minY = Double.MaxValue, maxX = Double.MinValue, maxY = Double.MinValue;
			foreach (var p in _Points)
			{
				minX = Math.Min(minX, p.x);
				minY = Math.Min(minY, p.y);
				maxX = Math.Max(maxX, p.x);
				maxY = Math.Max(maxY, p.y);
			}
			Double d = Math.Max(Math.Max(maxX - minX, maxY - minY), 1e-9) * 1000.0;
			Double mx = (minX + maxX) / 2, my = (minY + maxY) / 2;

			// A counter-clockwise super triangle around all points; its corners are dropped at the end.
			var all = new List<TrianglePoint>(_Points)
			{
				new TrianglePoint { x = mx - d, y = my - d },
				new TrianglePoint { x = mx + d, y = my - d },
				new TrianglePoint { x = mx, y = my + d }
			};
			var triangles = new List<Int32[]> { new[] { n, n + 1, n + 2 } };

			for (Int32 i = 0; i < n; i++)
			{
				var bad = triangles.FindAll(t => InCircumcircle(all[t[0]], all[t[1]], all[t[2]], all[i]));
				var edges = new List<Int32[]>();
				foreach (var t in bad)
				{
					for (Int32 k = 0; k < 3; k++)
					{
						Int32 a = t[k], b = t[(k + 1) % 3];
						// An edge of two removed triangles lies inside the hole; the rest bound it.
						Int32 shared = edges.FindIndex(e => e[0] == b && e[1] == a);
						if (shared >= 0)
							edges.RemoveAt(shared);
						else
							edges.Add(new[] { a, b });
					}
				}
				triangles.RemoveAll(bad.Contains);
				foreach (var e in edges)
					triangles.Add(new[] { e[0], e[1], i });
			}

			_Triangles = triangles.FindAll(t => t[0] < n && t[1] < n && t[2] < n);
		}

		/// <summary>
		/// Returns false, with value 0, when (x, y) lies outside every triangle.
		/// </summary>
		public Boolean Eval(out Double value, Double x, Double y)
		{
			const Double eps = 1e-9;
			foreach (var t in _Triangles)
			{
				var a = _Points[t[0]];
				var b = _Points[t[1]];
				var c = _Points[t[2]];
				Double det = (b.y - c.y) * (a.x - c.x) + (c.x - b.x) * (a.y - c.y);
				if (det == 0)
					continue;
				Double la = ((b.y - c.y) * (x - c.x) + (c.x - b.x) * (y - c.y)) / det;
				Double lb = ((c.y - a.y) * (x - c.x) + (a.x - c.x) * (y - c.y)) / det;
				Double lc = 1 - la - lb;
				if (la >= -eps && lb >= -eps && lc >= -eps)
				{
					value = la * a.f + lb * b.f + lc * c.f;
					return true;
				}
			}

			value = 0;
			return false;
		}

		/// <summary>
		/// True when p lies strictly inside the circumcircle of the counter-clockwise triangle a, b, c.
		/// </summary>
		private static Boolean InCircumcircle(TrianglePoint a, TrianglePoint b, TrianglePoint c, TrianglePoint p)
		{
			Double adx = a.x - p.x, ady = a.y - p.y;
			Double bdx = b.x - p.x, bdy = b.y - p.y;
			Double cdx = c.x - p.x, cdy = c.y - p.y;
			Double det = (adx * adx + ady * ady) * (bdx * cdy - cdx * bdy)
				- (bdx * bdx + bdy * bdy) * (adx * cdy - cdx * ady)
				+ (cdx * cdx + cdy * cdy) * (adx * bdy - bdx * ady);
			return det > 0;
		}
	}
}
