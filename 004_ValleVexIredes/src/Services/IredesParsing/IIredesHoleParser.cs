    /*
     * Turns one hole XML element into a hole object; the covariant T lets it serve as a parser of
     * a base hole type.
     */
    using System.Xml.Linq;
    using ValleVex.Iredes.Entities.Iredes;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public interface IIredesHoleParser<out T> where T:IredesHole
        {
            T Parse(XElement holeElement);
        }
    }
