/*
 * Lists the measurement parameters of a compact data block as repeated Parameter elements with no
 * wrapper; all three version-specific CompactMwdData types share it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd
{
    [XmlRoot(ElementName = "MWDparams", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class MwdParams
    {
        [XmlElement(ElementName = "Parameter", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Parameter> Parameters { get; set; }
    }
}
