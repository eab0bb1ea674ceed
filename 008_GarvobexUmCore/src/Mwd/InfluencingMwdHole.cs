/*
 * Immutable holder for a hole id, the hole's 3D line and a section number kept as a double, all
 * set once in the constructor.
 */
namespace Garvobex.Um.Core.Mwd
{
    public class InfluencingMwdHole
    {
        public InfluencingMwdHole(string holeId, Line3D holeLine, double sectionNumber)
        {
            HoleId = holeId;
            HoleLine = holeLine;
            SectionNumber = sectionNumber;
        }

        public string HoleId { get; }
        public Line3D HoleLine { get; }
        public double SectionNumber { get; }

    }
}
