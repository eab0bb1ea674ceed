/*
 * Piecewise-linear interpolation over a table of (x, value) points for any value type, using
 * caller-supplied add and scale functions. The domain spans the smallest to the largest x, both
 * inclusive. GetValue rejects inputs outside it, then finds the first point whose x is at or above
 * the input and blends it with the point before it. The builder keeps points in the order added,
 * and GetValue relies on them being sorted by ascending x.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Mathematics;

namespace Garvobex.Um.Core
{
	public class TableInterpolator<TOut>
	{
		private readonly List<Point> _lineTable;
		private readonly Func<TOut, TOut, TOut> _add;
		private readonly Func<TOut, double, TOut> _scale;

		public TableInterpolator(List<Point> lineTable, Func<TOut, TOut, TOut> add, Func<TOut, double, TOut> scale)
		{
			_lineTable = lineTable;
			_add = add;
			_scale = scale;

			// Min and Max throw InvalidOperationException on an empty table, so construction needs
			// at least one point.
			Domain = new Range(MinLimit.Inclusive(_lineTable.Min(point => point.X)),
				MaxLimit.Inclusive(_lineTable.Max(point => point.X)));
		}

		public class Point
		{
			public Point(double x, TOut y)
			{
				X = x;
				Y = y;
			}

			public double X { get; }
			public TOut Y { get; }
		}

		public Range Domain { get; }

		public TOut GetValue(double input)
		{
			if (!Domain.Contains(input))
			{
				ThrowOutOfRangeException(nameof(input));
			}

			var index = _lineTable.FindIndex(x => x.X >= input);

			// Index 0 means the input equals the first x, because the domain check rejects smaller
			// values, so there is no predecessor to blend with.
			if (index == 0)
			{
				return _lineTable[0].Y;
			}

			var thisPoint = _lineTable[index];
			var lastPoint = _lineTable[index - 1];
			// k is the fraction of the way from lastPoint to thisPoint; e.g. x values 10 and 20
			// with input 12.5 give k 0.25, so the result is 0.75*last + 0.25*this. In a sorted
			// table the predecessor's x is below the input, so the divisor is positive even with
			// duplicate x values.
			var k = (input - lastPoint.X) / (thisPoint.X - lastPoint.X);

			var value = _scale(thisPoint.Y, k);
			var lastValue = _scale(lastPoint.Y, 1.0 - k);

			return _add(value, lastValue);
		}

		private void ThrowOutOfRangeException(string paramName)
		{
			// The first and last x match the domain bounds only when the table is sorted.
			throw new ArgumentOutOfRangeException(paramName, $"Only defined in the interval [{_lineTable.First().X}, {_lineTable.Last().X}]");
		}

		public class LineTableBuilder
		{
			private readonly List<Point> _points = new List<Point>();

			public LineTableBuilder AddPoint(double x, TOut y)
			{
				_points.Add(new Point(x, y));
				return this;
			}

			public LineTableBuilder AddPoints(IEnumerable<(double x, TOut y)> points)
			{
				_points.AddRange(points.Select(v => new Point(v.x, v.y)));
				return this;
			}

			/// <summary>
			/// Returns the builder's own list rather than a copy, so later AddPoint calls change a
			/// list that has already been handed out.
			/// </summary>
			public List<Point> Build()
			{
				return _points;
			}
		}
	}
}
