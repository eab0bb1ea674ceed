/*
 * Maps the MWG header: site and section text plus four optional integer limits.
 */
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Mwg
{
    [XmlRoot(ElementName = "MWGHeader", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class MwgHeader
    {        
        [XmlElement(ElementName = "Worksite")]
        public string WorkSite { get; set; }        
        public string Section { get; set; }        
        [XmlElement(ElementName = "TypeOfMWG")]
        public string TypeOfMwg { get; set; }        
        public string WCValue { get; set; }        
        /// <summary>
        /// Each optional limit starts as Nothing and becomes Just only when its element is present;
        /// its text is read as an int, so non-integer content makes deserialization fail.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<int> MeasureTime { get; set; } = MaybeElement<int>.Nothing;        
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<int> GinMax { get; set; } = MaybeElement<int>.Nothing;        
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<int> PMax { get; set; } = MaybeElement<int>.Nothing;        
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<int> VMax { get; set; } = MaybeElement<int>.Nothing;
    }
}
