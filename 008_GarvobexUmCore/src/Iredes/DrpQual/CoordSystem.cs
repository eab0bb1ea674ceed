/*
 * Maps the Coordsystem element of position quality, which wraps a single TMatrix in the common
 * namespace.
 */
using Garvobex.Um.Core.Iredes.Common;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(ElementName = "Coordsystem", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class CoordSystem
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public TMatrix TMatrix { get; set; }
    }
}
