using System;

namespace Garvobex.Um.Core.Profile.Welneno
{
	/// <summary>
	/// A scattered point (x, y) with its value f.
	/// </summary>
	[Serializable]
	public struct TrianglePoint
	{
		public Double x;
		public Double y;
		public Double f;
	}
}
