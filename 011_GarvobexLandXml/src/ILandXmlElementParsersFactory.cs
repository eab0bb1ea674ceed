/*
 * Builds the list of CoordGeom element parsers for a namespace and a step length.
 */
using System.Collections.Generic;

namespace Garvobex.LandXml
{
    public interface ILandXmlElementParsersFactory
    {
        List<ILandXmlAlignmentElementParser> Create(string namespaceName, double stepLength);
    }
}
