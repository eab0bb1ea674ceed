/*
 * Horizontal alignment values; IRange takes a nullable one.
 */
namespace ValleVex.Reporting
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right
    }
}
