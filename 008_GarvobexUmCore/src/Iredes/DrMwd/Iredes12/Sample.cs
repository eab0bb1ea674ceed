/*
 * One sample: a TiStamp child element holding its time and a Val child whose text carries the
 * values.
 */
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd.Iredes12
{
    [XmlRoot(ElementName = "Sample", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class Sample
    {
        public DateTime TiStamp { get; set; }

        public Val Val { get; set; }
    }
}
