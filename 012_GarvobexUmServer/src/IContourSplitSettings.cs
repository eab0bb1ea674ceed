/*
 * Supplies the maximum deviation error allowed when contours are split.
 */
namespace Garvobex.Um.Server
{

    public interface IContourSplitSettings
    {
        double MaxDeviationError { get; }
    }
}
