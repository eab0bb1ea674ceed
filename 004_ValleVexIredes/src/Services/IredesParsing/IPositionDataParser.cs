    /*
     * Contract for reading PositionData from an XML element through the shared XML parser
     * interface.
     */
    using ValleVex.Iredes.Entities;
    using ValleVex.Iredes.Services.ImportUtils;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public interface IPositionDataParser : IXmlParser<PositionData>
        {
        }
    }
