/*
 * Planned-hole states; unlike DrilledHoleStatus, Redrilled here is 3, not 6.
 */
namespace ValleVex.Iredes.Entities
{
    public enum PlannedHoleStatus
    {
	    Undefined = 0,
	    Undrilled = 1,
	    Drilled = 2,
	    Redrilled = 3,
	    Charged = 4,
    }
}
