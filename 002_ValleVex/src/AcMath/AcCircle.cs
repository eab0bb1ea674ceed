/*
 * Holds a circle as a settable center point and radius.
 */
namespace ValleVex.AcMath
{
	public struct AcCircle
	{
		public AcPoint Center { get; set; }

		public double Radius { get; set; }
	}
}
