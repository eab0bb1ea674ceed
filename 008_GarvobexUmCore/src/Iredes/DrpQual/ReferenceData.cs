/*
 * Holds a DrpQual report's reference data: LaserRef strings repeated as sibling elements, and an
 * optional TunLineRef starting as Nothing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class ReferenceData
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<string> LaserRef { get; set; }

        public MaybeElement<string> TunLineRef { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
