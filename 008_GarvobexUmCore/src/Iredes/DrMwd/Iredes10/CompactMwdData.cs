/*
 * Binds the compact measurement block for this format version: a parameter list under MWDparams,
 * and samples that appear as repeated elements named Samples, without a wrapper, one Sample object
 * per element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Garvobex.Um.Core.Iredes.DrMwd;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes10
{
    [XmlRoot(ElementName = "CompactMWDdata", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class CompactMwdData
    {
        [XmlElement(ElementName = "MWDparams", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MwdParams MwdParams { get; set; }
        [XmlElement(ElementName = "Samples", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Sample> Samples { get; set; }
    }
}
