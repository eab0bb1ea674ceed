/*
 * Converts point lists to flat byte arrays and back, using rows of three doubles (24 bytes) or
 * rows of three doubles plus three ints for red, green and blue (36 bytes). All four public
 * methods share the _position cursor and _array buffer. The deserializers are iterators that reset
 * and read this shared state only while being enumerated, so one instance must finish one call
 * before another starts. Values are encoded with BitConverter, so byte order follows the machine.
 */
using System;
using System.Collections.Generic;
using ValleVex.ManagerUtils;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core
{
	public class PointsSerializer
	{
		private int _position;
		private byte[] _array;
		private const int DoubleSize = 8;
		private const int IntSize = 4;
		/// <summary>
		/// 3*8 + 3*4 = 36 bytes per coloured row.
		/// </summary>
		private const int RowSizeWithColor = 3*DoubleSize + 3*IntSize;
		private const int RowSize = 3*DoubleSize;

		public byte[] Serialize(List<Point3D> points)
		{
			_position = 0;
			_array = new byte[points.Count * RowSize];

			foreach (Point3D p in points)
			{
				AddDouble(p.X);
				AddDouble(p.Y);
				AddDouble(p.Z);
			}
			return _array;
		}

		public byte[] Serialize(List<(Point3D, AcColor)> scanPoints)
		{
			_position = 0;
			_array = new byte[scanPoints.Count * RowSizeWithColor];

			foreach ((Point3D point, AcColor color) in scanPoints)
			{
				AddDouble(point.X);
				AddDouble(point.Y);
				AddDouble(point.Z);
				AddInt(color.Red);
				AddInt(color.Green);
				AddInt(color.Blue);
			}

			return _array;
		}

		public IEnumerable<(Point3D, AcColor)> DeserializeWithColor(byte[] array)
		{
			_position = 0;
			_array = array;

			// Floor division drops an incomplete trailing row; e.g. 80 bytes give 2 rows of 36,
			// and the last 8 bytes are ignored.
			int nrOfRows = (int)Math.Floor(array.Length / (double)RowSizeWithColor);
			for (int i = 0; i < nrOfRows; i++)
			{
				// Tuple elements are evaluated left to right, so the reads follow the write order
				// X, Y, Z, red, green, blue.
				yield return (new Point3D(ParseDouble(), ParseDouble(), ParseDouble()),
					new AcColor(ParseInt(), ParseInt(), ParseInt()));
			}
		}
		
		public IEnumerable<Point3D> Deserialize(byte[] array)
		{
			_position = 0;
			_array = array;

			int nrOfRows = (int)Math.Floor(array.Length / (double)RowSize);
			for (int i = 0; i < nrOfRows; i++)
			{
				yield return new Point3D(ParseDouble(), ParseDouble(), ParseDouble());
			}
		}

		private void AddDouble(double value)
		{
			Array.Copy(BitConverter.GetBytes(value), 0, _array, _position, DoubleSize);
			_position += DoubleSize;
		}

		private double ParseDouble()
		{
			var value = BitConverter.ToDouble(_array, _position);
			_position += DoubleSize;
			return value;
		}

		private void AddInt(int value)
		{
			Array.Copy(BitConverter.GetBytes(value), 0, _array, _position, IntSize);
			_position += IntSize;
		}

		private int ParseInt()
		{
			var value = BitConverter.ToInt32(_array, _position);
			_position += IntSize;
			return value;
		}
	}
}
