/*
 * Holds the result of SolveQuadraticEquation: a status and up to two roots.
 */
namespace ValleVex.AcMath
{
    public class QuadraticEquationResult
    {
        public QuadraticEquationResultStatus Status { get; set; }

        public double Root1 { get; set; }

        public double Root2 { get; set; }
    }
}
