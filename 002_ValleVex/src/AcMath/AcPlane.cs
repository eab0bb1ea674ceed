namespace ValleVex.AcMath
{
    public struct AcPlane
    {
        public AcPlane(AcPoint pointInPlane, AcPoint normal)
        {
            PointInPlane = pointInPlane;
            Normal = normal;
        }

        public AcPoint PointInPlane { get; }

        public AcPoint Normal { get; }

        /// <summary>
        /// The normal as a line from PointInPlane, the form AcCalculations3D takes a plane in.
        /// </summary>
        public AcLine NormalLine => AcLine.FromPointAndDeltaLine(PointInPlane, Normal);
    }
}
