using System;

namespace Garvobex.Um.Core.Profile.Welneno
{
	/// <summary>
	/// A 3D point or vector.
	/// </summary>
	[Serializable()]
	public struct Vector
	{
		/// <summary>
		/// The X coordinate.
		/// </summary>
		public double X;
		/// <summary>
		/// The Y coordinate.
		/// </summary>
		public double Y;
		/// <summary>
		/// The Z coordinate.
		/// </summary>
		public double Z;

		/// <summary>
		/// Normalizes this vector to unit length.
		/// </summary>
		/// <returns>The original length.</returns>
		public double Normalize()
		{
			double len = Length();
			// A zero vector is left unchanged instead of dividing by zero. It returns 0.
			if (len != 0)
			{
				this.X /= len;
				this.Y /= len;
				this.Z /= len;
			}
			return len;
		}

		/// <summary>
		/// Computes the length of this vector.
		/// </summary>
		/// <returns>The length.</returns>
		public double Length()
		{
			return Math.Sqrt(X * X + Y * Y + Z * Z);
		}

		/// <summary>
		/// Adds two vectors and returns a new vector.
		/// </summary>
		/// <param name="a">The first vector.</param>
		/// <param name="b">The second vector.</param>
		/// <returns>The calculated vector.</returns>
		public static Vector Add(Vector a, Vector b)
		{
			Vector c = new Vector();
			c.X = a.X + b.X;
			c.Y = a.Y + b.Y;
			c.Z = a.Z + b.Z;
			return c;
		}

		/// <summary>
		/// Subtracts one vector from another and returns a new vector.
		/// </summary>
		/// <param name="a">The first vector.</param>
		/// <param name="b">The second vector.</param>
		/// <returns>The calculated vector.</returns>
		public static Vector Subtract(Vector a, Vector b)
		{
			Vector c = new Vector();
			c.X = a.X - b.X;
			c.Y = a.Y - b.Y;
			c.Z = a.Z - b.Z;
			return c;
		}

		/// <summary>
		/// Scales a vector and returns a new vector.
		/// </summary>
		/// <param name="a">The vector.</param>
		/// <param name="k">The scale factor.</param>
		/// <returns>The calculated vector.</returns>
		public static Vector Scale(Vector a, double k)
		{
			Vector c = new Vector();
			c.X = k * a.X;
			c.Y = k * a.Y;
			c.Z = k * a.Z;
			return c;
		}

		/// <summary>
		/// Calculates the scalar product between two vectors.
		/// </summary>
		/// <param name="a">The first vector.</param>
		/// <param name="b">The second vector.</param>
		/// <returns>The scalar product.</returns>
		public static double Scalar(Vector a, Vector b)
		{
			return  a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		/// <summary>
		/// Calculates the cross product between two vectors and returns a new vector.
		/// </summary>
		/// <param name="a">The first vector.</param>
		/// <param name="b">The second vector.</param>
		/// <returns>The calculated vector.</returns>
		public static Vector Cross(Vector a, Vector b)
		{
			Vector c = new Vector();
			c.X = a.Y * b.Z - a.Z * b.Y;
			c.Y = a.Z * b.X - a.X * b.Z;
			c.Z = a.X * b.Y - a.Y * b.X;
			return c;
		}
	}

	/// <summary>
	/// A 3x3 matrix.
	/// </summary>
	public struct Matrix
	{
		/// <summary>
		/// The X vector (row).
		/// </summary>
		public Vector nx;
		/// <summary>
		/// The Y vector (row).
		/// </summary>
		public Vector ny;
		/// <summary>
		/// The Z vector (row).
		/// </summary>
		public Vector nz;

		/// <summary>
		/// Rotates a vector by this matrix.
		/// </summary>
		/// <param name="p">The vector to rotate.</param>
		/// <returns>The calculated vector.</returns>
		public Vector Rotate(Vector p)
		{
			Vector r = new Vector();
			// Multiplies by the matrix whose columns are nx, ny and nz.
			r.X = nx.X * p.X + ny.X * p.Y + nz.X * p.Z;
			r.Y = nx.Y * p.X + ny.Y * p.Y + nz.Y * p.Z;
			r.Z = nx.Z * p.X + ny.Z * p.Y + nz.Z * p.Z;
			return r;
		}

		/// <summary>
		/// Inverted rotates a vector by this matrix.
		/// </summary>
		/// <param name="p">The vector to rotate.</param>
		/// <returns>The calculated vector.</returns>
		public Vector IRotate(Vector p)
		{
			Vector r = new Vector();
			// Takes dot products with the rows. This equals the inverse only when the rows are
			// orthonormal.
			r.X = nx.X * p.X + nx.Y * p.Y + nx.Z * p.Z;
			r.Y = ny.X * p.X + ny.Y * p.Y + ny.Z * p.Z;
			r.Z = nz.X * p.X + nz.Y * p.Y + nz.Z * p.Z;
			return r;
		}

		/// <summary>
		/// Rotates a matrix by this matrix.
		/// </summary>
		/// <param name="m1">The matrix to rotate.</param>
		/// <returns>The calculated matrix.</returns>
		public Matrix Rotate(Matrix m1)
		{
			Matrix r = new Matrix();
			r.nx = Rotate(m1.nx);
			r.ny = Rotate(m1.ny);
			r.nz = Rotate(m1.nz);
			return r;
		}

		/// <summary>
		/// Returns the transpose by this matrix.
		/// </summary>
		/// <returns>The transposed matrix.</returns>
		public Matrix Invert()
		{
			// Transpose. This is the true inverse only for a pure rotation.
			Matrix invA = new Matrix();
			invA.nx.X = nx.X;
			invA.nx.Y = ny.X;
			invA.nx.Z = nz.X;
			invA.ny.X = nx.Y;
			invA.ny.Y = ny.Y;
			invA.ny.Z = nz.Y;
			invA.nz.X = nx.Z;
			invA.nz.Y = ny.Z;
			invA.nz.Z = nz.Z;
			return invA;
		}
	}

	/// <summary>
	/// A coordinate frame (matrix and origin).
	/// </summary>
	public struct CoordFrame
	{
		/// <summary>
		/// The origin.
		/// </summary>
		public Vector Xp;
		/// <summary>
		/// The orientation.
		/// </summary>
		public Matrix A;

		/// <summary>
		/// Transforms a point from this coordinate frame.
		/// </summary>
		/// <param name="p">The point to transform.</param>
		/// <returns>The transformed point.</returns>
		public Vector Transform(Vector p)
		{
			Vector r = new Vector();
			// Maps a point from this frame into the parent frame: rotate, then add the origin.
			r = A.Rotate(p);
			return Vector.Add(Xp, r);
		}

		/// <summary>
		/// Inverted transforms a point from this coordinate frame.
		/// </summary>
		/// <param name="p">The point to transform.</param>
		/// <returns>The transformed point.</returns>
		public Vector ITransform(Vector p)
		{
			return this.Invert().Transform(p);
		}

		/// <summary>
		/// Inverted transforms this coordinate frame
		/// </summary>
		/// <returns>The inverted coordinate frame.</returns>
		public CoordFrame Invert()
		{
			CoordFrame t = new CoordFrame();
			t.A = A.Invert();
			// The inverse origin is -A^T * Xp, which matches the transposed orientation set above.
			Vector v =A.IRotate(Xp);
			t.Xp = Vector.Scale(v,-1);
			return t;
		}

		/// <summary>
		/// Transforms another coordinate frame in this coordinate frame.
		/// </summary>
		/// <param name="t1">The other coordinate frame.</param>
		/// <returns>The transformed coordinate frame.</returns>
		public CoordFrame Transform(CoordFrame t1)
		{
			CoordFrame t = new CoordFrame();
			// Composes the frames: the other frame's origin is rotated and offset by this frame,
			// and its orientation is rotated by A.
			Vector v = A.Rotate(t1.Xp);
			t.Xp = Vector.Add(Xp,v);
			t.A = A.Rotate(t1.A);
			return t;
		}
	}
}
