/*
 * Collects per-hole quality records, each written as a repeated HoleQualityData element without a
 * wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrillQuality
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<HoleQualityData> HoleQualityData { get; set; }
    }
}
