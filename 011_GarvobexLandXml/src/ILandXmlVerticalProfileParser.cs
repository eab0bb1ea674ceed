using System.Collections.Generic;
using System.Xml.Linq;
using ValleVex;
using ValleVex.AcMath;

namespace Garvobex.LandXml
{
    /// <summary>
    /// Reads an alignment's ProfAlign as station/elevation segments (X station, Y elevation);
    /// an empty Maybe when the alignment has no ProfAlign.
    /// </summary>
    public interface ILandXmlVerticalProfileParser
    {
        Maybe<List<AcLine>> Parse(XElement alignmentElement, string namespaceName);
    }
}
