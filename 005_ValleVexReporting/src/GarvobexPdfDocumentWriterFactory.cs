using ValleVex.Io;
using ValleVex.Logging;

namespace ValleVex.Reporting {
    public class GarvobexPdfDocumentWriterFactory : IPdfDocumentWriterFactory {
        /// <summary>
        /// When no logger is given, a NullLogger is used, so write failures are still reported as
        /// false but are not recorded anywhere.
        /// </summary>
        public IPdfDocumentWriter Create( ValleVex.Logging.ILogger logger = null ) {
            logger = logger ?? new NullLogger();
            var fileGateway = new FileGateway( logger );

            // This writer variant has no logo in its header and uses the Garvobex footer.
            return new PdfDocumentWriter( logger, fileGateway, new NoLogoPdfDocumentHeaderGenerator(),
                                                 new GarvobexPdfDocumentFooterGenerator(),
                                                 new PdfDocumentColumnWidthCalculator() );
        }
    }
}
