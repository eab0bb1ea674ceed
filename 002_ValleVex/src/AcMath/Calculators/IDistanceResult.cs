/*
 * Declares a distance value and the point where it was measured.
 */
namespace ValleVex.AcMath.Calculators
{
    public interface IDistanceResult
    {
        double Distance { get; set; }
        AcPoint AtThisPoint { get; set; }
    }
}
