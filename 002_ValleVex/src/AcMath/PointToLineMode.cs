/*
 * Enumerates the Normal and CloseLoop values of PointToLineMode.
 */
namespace ValleVex.AcMath
{
    public enum PointToLineMode
    {
         Normal,
         CloseLoop
    }
}
