/*
 * Enumerates quadratic solve outcomes: solved, a double root, or no real roots.
 */
namespace ValleVex.AcMath
{
    public enum QuadraticEquationResultStatus
    {
        Solved,
        SolvedDoubleRoot,
        NoRealRoots
    }
}
