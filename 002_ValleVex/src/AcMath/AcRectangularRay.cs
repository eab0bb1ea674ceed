namespace ValleVex.AcMath
{
    /// <summary>
    /// Four corners of a rectangular cross-section, in order around it.
    /// </summary>
    public struct AcRectangularRay
    {
        public AcPoint Point1 { get; set; }
        public AcPoint Point2 { get; set; }
        public AcPoint Point3 { get; set; }
        public AcPoint Point4 { get; set; }
    }
}
