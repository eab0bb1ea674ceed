/*
 * Hole outcome codes; Success and Drilled share value 2, so they compare equal.
 */
namespace ValleVex.Iredes.Entities
{
    public enum DrilledHoleStatus
    {
		Unspecified = 0,
        Undrilled = 1,
        Success = 2,
        Drilled = 2,
        Fail = 3,
        Others = 4,
        Aborted = 5,
        Redrilled = 6,
    }
}
