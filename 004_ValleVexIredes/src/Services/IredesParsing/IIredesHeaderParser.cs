    /*
     * Contract for reading an IredesHeader from an XML element through the shared XML parser
     * interface.
     */
    using ValleVex.Iredes.Entities.Iredes;
    using ValleVex.Iredes.Services.ImportUtils;

    namespace ValleVex.Iredes.Services.IredesParsing
    {
        public interface IIredesHeaderParser : IXmlParser<IredesHeader>
        {
        }
    }
