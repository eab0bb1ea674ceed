/*
 * Page orientation choice for a generated document.
 */
namespace ValleVex.Reporting
{
    public enum DocumentPageOrientation
    {
        Portrait,
        Landscape
    }
}
