    /*
     * Typed contract for parsers that turn one hole XML element into a drill plan hole.
     */
    using ValleVex.Iredes.Entities.Iredes;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public interface IIredesDrillPlanHoleParser : IIredesHoleParser<IredesDrillPlanHole>
        {
        }
    }
