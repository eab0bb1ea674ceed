/*
 * Maps the CompactMWGdata block of a drill-rig MWG document: its header, parameter list, impact
 * targets and sample series, all bound to the DrillRig namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Mwg
{
    [XmlRoot(ElementName = "CompactMWGdata", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class CompactMwgData
    {
        [XmlElement(ElementName = "MWGHeader", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MwgHeader MwgHeader { get; set; }        
        [XmlElement(ElementName = "MWGparams", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MwgParams MwgParams { get; set; }        
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public Impact Impact { get; set; }        
        /// <summary>
        /// Without ElementName, each repeated Samples element is read as one Sample item.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Sample> Samples { get; set; }
    }
}
