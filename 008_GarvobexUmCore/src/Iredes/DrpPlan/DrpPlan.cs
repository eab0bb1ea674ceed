/*
 * Maps the DRPPlan root element: the shared GenHead and a plan id in the common namespace, then
 * optional reference data and drill plan in the DrillRig namespace. Both optional parts are
 * MaybeElement values that start as Nothing.
 */
using Garvobex.Um.Core.Iredes.Common;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(ElementName = "DRPPlan", Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class DrpPlan : IredesDocument
    {
        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public GenHead GenHead { get; set; }

        [XmlElement(Namespace = "http://www.iredes.org/xml")]
        public string PlanId { get; set; }

        [XmlElement(ElementName = "DRPLrefData", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<DrpLRefData> DrpLRefData { get; set; } =
            MaybeElement<DrpLRefData>.Nothing;

        [XmlElement(Namespace = "http://www.iredes.org/xml/DrillRig")]
        public MaybeElement<DrillPlan> DrillPlan { get; set; } =
            MaybeElement<DrillPlan>.Nothing;
    }
}
