/*
 * Supplies a fixed maximum deviation of 0.01 for splitting arcs into points.
 */
namespace Garvobex.Um.Server
{
    public class ContourSplitSettings : IContourSplitSettings
    {
        public double MaxDeviationError => 1e-2;
    }
}
