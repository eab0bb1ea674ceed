    /*
     * Typed contract for parsers that turn one hole XML element into a quality log hole.
     */
    using ValleVex.Iredes.Entities.Iredes;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public interface IIredesQualityLogHoleParser : IIredesHoleParser<IredesQualityLogHole>
        {
        }
    }
