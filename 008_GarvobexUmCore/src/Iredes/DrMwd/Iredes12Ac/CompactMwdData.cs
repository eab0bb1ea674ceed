/*
 * Binds the compact measurement block for this version: MWDparams plus repeated Sample elements,
 * the same element names as Iredes12, but using this namespace's Sample, which keeps its time on
 * Val instead.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Garvobex.Um.Core.Iredes.DrMwd;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12Ac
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
