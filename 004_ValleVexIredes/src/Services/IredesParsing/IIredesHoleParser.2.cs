using System.Xml.Linq;
using ValleVex.Iredes.Entities.Iredes;

namespace ValleVex.Iredes.Services.IredesParsing
{
    public interface IIredesHoleParser<out T> where T : IredesHole
    {
        T Parse(XElement rootElement);
    }
}
