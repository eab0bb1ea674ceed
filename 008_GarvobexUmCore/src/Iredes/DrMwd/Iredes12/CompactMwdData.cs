/*
 * Binds the compact measurement block for this version; it matches Iredes10 except that each
 * sample is a repeated element named Sample rather than Samples, and its Sample type has a
 * different shape.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Garvobex.Um.Core.Iredes.DrMwd;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig", ElementName = "CompactMWDdata")]
    public class CompactMwdData
    {
        [XmlElement(ElementName = "MWDparams", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MwdParams MwdParams { get; set; }
        [XmlElement(ElementName = "Sample", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Sample> Samples { get; set; }
    }
}
