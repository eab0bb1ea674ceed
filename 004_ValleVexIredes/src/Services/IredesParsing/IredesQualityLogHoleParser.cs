    /*
     * Quality log hole parser that adds nothing beyond the shared base hole fields.
     */
    using ValleVex.Iredes.Entities.Iredes;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public class IredesQualityLogHoleParser : IredesHoleParserBase<IredesQualityLogHole>, IIredesQualityLogHoleParser
        {
        }
    }
