using ValleVex.Io.TempFile;
using ValleVex.Reporting.Pdf;
using MigraDocCore.DocumentObjectModel;

namespace ValleVex.Reporting {
    /// <summary>
    /// Writes the report's title and subtitle at the top of the first section; no logo image is
    /// added, so the temp files container stays unused.
    /// </summary>
    public class NoLogoPdfDocumentHeaderGenerator : IPdfDocumentHeaderGenerator {
        public void Generate( IReportDocument reportDocument, Section pdfSection, ITempFilesContainer container ) {
            AddLine( pdfSection, reportDocument.Title, new Font { Name = "Arial", Size = 28, Bold = true } );
            AddLine( pdfSection, reportDocument.Subtitle, new Font { Name = "Arial", Size = 16 } );
        }

        private static void AddLine( Section pdfSection, string text, Font font ) {
            if( text.IsNullOrWhiteSpace() ) {
                return;
            }

            Paragraph paragraph = pdfSection.AddParagraph();
            paragraph.Format.SpaceAfter = "0.2cm";
            paragraph.AddFormattedText( text, font );
        }
    }
}
