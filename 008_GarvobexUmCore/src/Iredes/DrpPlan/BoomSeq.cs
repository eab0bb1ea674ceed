/*
 * Gives one boom's drilling order: a numeric boom id and its Sequence entries, written as repeated
 * Sequence elements without a wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class BoomSeq
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public int BoomId { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Sequence> Sequence { get; set; }
    }
}
