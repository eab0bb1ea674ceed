/*
 * Root of a drill-rig MWG document, holding the log time span, hole identity, optional plan
 * reference, sample spacing and the compact measurement block. Parser.Parse<DrMwg> reads it and
 * fills the Comments inherited from IredesDocument.
 */
using System;
using System.Xml.Serialization;
using Garvobex.Um.Core.Iredes.Common;

namespace Garvobex.Um.Core.Iredes.Mwg
{    
    [XmlRoot(ElementName = "DRMWG", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrMwg : IredesDocument
    {        
        /// <summary>
        /// GenHead and both log times sit in the general namespace without the DrillRig suffix,
        /// while the other elements use the DrillRig one.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public GenHead GenHead { get; set; }        
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime StartLogTime { get; set; }        
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime EndLogTime { get; set; }        
        [XmlElement(ElementName = "MWGholeId", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public string MwgHoleId { get; set; }        
        [XmlElement(ElementName = "MWGHoleName", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public string MwgHoleName { get; set; }        
        /// <summary>
        /// Stays Nothing when the document has no PlanIdRef element.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<string> PlanIdRef { get; set; } = MaybeElement<string>.Nothing;        
        /// <summary>
        /// A missing SampleDistance element leaves this at 0.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public int SampleDistance { get; set; }        
        [XmlElement(ElementName = "CompactMWGdata", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public CompactMwgData CompactMwgData { get; set; }
    }
}
