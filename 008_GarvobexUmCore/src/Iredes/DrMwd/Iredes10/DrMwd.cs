/*
 * Closes the generic DRMWD type over this version's CompactMwdData to give a concrete root.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes10
{
    [XmlRoot(ElementName = "DRMWD", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrMwd : Core.Iredes.DrMwd.DrMwd<CompactMwdData>
    {
    }
}
