namespace ValleVex.AcMath.Calculators3D
{
    /// <summary>
    /// Plain result holder with no logic of its own.
    /// </summary>
    public class RayCylinderIntersectionCalculatorResult
    {
        public bool IsIntersected { get; set; }
        public AcPoint IntersectionPoint { get; set; }
        public AcPoint Projection { get; set; }
        public double Distance { get; set; }
    }
}
