/*
 * Vertical alignment values; IRange takes one through a setter.
 */
namespace ValleVex.Reporting
{
    public enum VerticalAlignment
    {
        Top,
        Bottom,
        Center
    }
}
