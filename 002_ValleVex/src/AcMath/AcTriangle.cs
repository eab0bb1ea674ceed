/*
 * Holds three settable points; nothing checks their order or shape.
 */
namespace ValleVex.AcMath
{
    public struct AcTriangle
    {
        public AcPoint Point1 { get; set; }
        public AcPoint Point2 { get; set; }
        public AcPoint Point3 { get; set; }
    }
}
