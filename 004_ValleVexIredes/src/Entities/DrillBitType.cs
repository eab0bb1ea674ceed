/*
 * Bit categories; a default-initialised value reads as Undefined (0).
 */
namespace ValleVex.Iredes.Entities
{
	public enum DrillBitType
	{
		Undefined = 0,
	    Button = 1,
	    Cross = 2,
	    Reaming = 3,
	    Others = 4,
	}
}
