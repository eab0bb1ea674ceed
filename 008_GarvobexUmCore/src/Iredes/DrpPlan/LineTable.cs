/*
 * Holds a line table as the Line elements repeated directly under it, collected into Lines.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Garvobex.Um.Core.Iredes.DrpPlan
{
    [XmlRoot(Namespace = "http://www.iredes.org/xml/DrillRig")]
    public class LineTable
    {
        [XmlElement(ElementName = "Line", Namespace = "http://www.iredes.org/xml/DrillRig")]
        public List<Line> Lines { get; set; }
    }
}
