using ValleVex.Io.TempFile;
using ValleVex.Reporting.Pdf;
using MigraDocCore.DocumentObjectModel;

namespace ValleVex.Reporting {
    /// <summary>
    /// Writes the section's footer: the report's footer text, then the company and application
    /// name in bold with the page number and page count.
    /// </summary>
    public class GarvobexPdfDocumentFooterGenerator : IPdfDocumentFooterGenerator {
        public void Generate( Section pdfSection, WriteDocumentParameters parameters, ITempFilesContainer container, Font font, Font boldFont ) {
            Paragraph paragraph = pdfSection.Footers.Primary.AddParagraph();
            if( !parameters.ReportDocument.FooterText.IsNullOrWhiteSpace() ) {
                paragraph.AddFormattedText( parameters.ReportDocument.FooterText, font );
                paragraph.AddLineBreak();
            }

            paragraph.AddFormattedText( ( parameters.CompanyName + " " + parameters.ApplicationName ).Trim(), boldFont );
            FormattedText pageText = paragraph.AddFormattedText( "    Page ", font );
            pageText.AddPageField();
            pageText.AddText( " of " );
            pageText.AddNumPagesField();
        }
    }
}
