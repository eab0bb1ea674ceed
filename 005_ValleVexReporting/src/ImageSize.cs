/*
 * Image width as the full or half of the available width.
 */
namespace ValleVex.Reporting
{
    public enum ImageSize
    {
        AvailableWidth,
        HalfAvailableWidth
    }
}
