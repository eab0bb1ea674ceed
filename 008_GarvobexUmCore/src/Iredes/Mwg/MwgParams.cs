/*
 * Collects each Parameter element inside MWGparams as one list entry, in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.Mwg
{
    [XmlRoot(ElementName = "MWGparams", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class MwgParams
    {        
        [XmlElement(ElementName = "Parameter", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Parameter> Parameters { get; set; }
    }
}
