/*
 * Maps the DRMWD root element in a form shared by several format versions: header, log start and
 * end times, hole id, and optional quality report reference and sample distance are common, while
 * the compact measurement block is left to the type parameter. Iredes10, Iredes12 and Iredes12Ac
 * each derive a concrete class that supplies its own CompactMwdData.
 */
using Garvobex.Um.Core.Iredes.Common;
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrMwd
{
    [XmlRoot(ElementName = "DRMWD", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrMwd<TCompactMwdData> : IredesDocument
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public GenHead GenHead { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime StartLogTime { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime EndLogTime { get; set; }

        /// <summary>
        /// Element name is MWDholeId in the DrillRig namespace, unlike the header and times, which
        /// use the common namespace.
        /// </summary>
        [XmlElement(ElementName = "MWDholeId", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public string MwdHoleId { get; set; }

        /// <summary>
        /// Unlike the other optional members this one has no initializer, so until set it holds the
        /// default value of its type rather than Nothing.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig",
            ElementName = "CompactMWDdata")]
        public MaybeElement<TCompactMwdData> CompactMwdData { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<string> QualityReportIdRef { get; set; } =
            MaybeElement<string>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<string> SampleDistance { get; set; } =
            MaybeElement<string>.Nothing;
    }
}
