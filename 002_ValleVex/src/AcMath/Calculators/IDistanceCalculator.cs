/*
 * Declares a generic shortest-distance query between two shapes that returns an IDistanceResult
 * type.
 */
namespace ValleVex.AcMath.Calculators
{
    public interface IDistanceCalculator<out TResult, in TShape1, in TShape2>
        where TResult : IDistanceResult
    {
        TResult CalculateShortestDistance(TShape1 shape1, TShape2 shape2);
    }
}
