/*
 * Holds the IREDES XML namespace strings for common elements and for drill rig elements.
 */
namespace Garvobex.Um.Core.Iredes
{
    public static class IredesNamespaces
    {
        public const string Common = "http://www.iredes.org/xml";
        public const string DrillRig = "http://www.iredes.org/xml/DrillRig";
    }
}
