/*
 * Inclusive start and end box indices of a rectangle within a plate's box grid, given per axis.
 */
namespace Garvobex.Um.Core.Mwd
{
    public class IndexArea
    {
        public int LengthwiseStartIndex { get; set; }
        public int LengthwiseEndIndex { get; set; }
        public int BasewiseStartIndex { get; set; }
        public int BasewiseEndIndex { get; set; }
    }

}
