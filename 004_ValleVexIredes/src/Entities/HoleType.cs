/*
 * Hole categories numbered contiguously from Undefined (0) to Production (16); every value is
 * distinct, so each number maps back to one name.
 */
namespace ValleVex.Iredes.Entities
{
    public enum HoleType
    {
		Undefined = 0,
	    Reference = 1,
	    CutHole = 2,
	    ReamingHole = 3,
	    EasersHole = 4,
	    BoltHole = 5,
	    InjectionHole = 6,
	    SecondContour = 7,
	    Bottom = 8,
	    Contour = 9,
	    Casing = 10,
	    Probe = 11,
	    Grout = 12,
	    Spiling = 13,
	    Cleaning = 14,
	    Others = 15,
		Production = 16
	}
}
