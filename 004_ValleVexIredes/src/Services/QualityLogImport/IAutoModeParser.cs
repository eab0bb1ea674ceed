/*
 * Maps an XML element to Manual, Automatic or Unspecified mode.
 */
using System.Xml.Linq;
using System.Xml.Serialization;
using ValleVex.Iredes.Entities;

namespace ValleVex.Iredes.Services.QualityLogImport
{
    public interface IAutoModeParser
    {
        AutoMode Parse(XElement rootElement);
    }
}
