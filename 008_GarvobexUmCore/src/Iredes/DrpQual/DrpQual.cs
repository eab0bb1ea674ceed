/*
 * Maps the DRPQual root element, a drill quality report. Common-namespace fields give header,
 * trailer, report id, log start and end times and optional plan references by id and name;
 * DrillRig-namespace parts carry optional reference data, position quality with its coordinate
 * matrix, and per-hole quality records. GenHead and GenTrailer come from the Common types, and
 * each HoleQualityData nests the same Hole type used in drill plans.
 */
using Garvobex.Um.Core.Iredes.Common;
using System;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpQual
{
    [XmlRoot(ElementName = "DRPQual",
        Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrpQual : IredesDocument
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public GenHead GenHead { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public GenTrailer GenTrailer { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public string ReportId { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime StartLogTime { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public DateTime EndLogTime { get; set; }

        /// <summary>
        /// PlanIdRef and PlanNameRef only name a plan; nothing here loads it or checks it against a
        /// DrpPlan.
        /// </summary>
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<string> PlanIdRef { get; set; } =
            MaybeElement<string>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public MaybeElement<string> PlanNameRef { get; set; } =
            MaybeElement<string>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<ReferenceData> ReferenceData { get; set; } =
            MaybeElement<ReferenceData>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<PositionQuality> PositionQuality { get; set; } =
            MaybeElement<PositionQuality>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<DrillQuality> DrillQuality { get; set; } =
            MaybeElement<DrillQuality>.Nothing;
    }
}
