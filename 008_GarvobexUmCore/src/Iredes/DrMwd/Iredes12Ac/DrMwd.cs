/*
 * Concrete DRMWD root for this version, closing the generic type over its own CompactMwdData.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12Ac
{
    [XmlRoot(ElementName = "DRMWD", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrMwd : Core.Iredes.DrMwd.DrMwd<CompactMwdData>
    {
    }
}
