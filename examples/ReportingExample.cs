/*
 * Builds a PDF report from a heading, a two-column table and a generated picture, and writes it to
 * the path in the first argument, or to report.pdf. The picture is drawn pixel by pixel into an
 * ImageSharp image and saved as PNG into a memory stream, and the report's image element holds
 * that stream. The heading, table and image go into one section of a ReportDocument. A writer from
 * GarvobexPdfDocumentWriterFactory then writes the document, and its boolean result picks the
 * message that is printed.
 */
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using ValleVex.Reporting;
using Color = System.Drawing.Color;

namespace Examples
{
    /// <summary>
    /// Writes a small report as PDF: a heading, a table and an image.
    /// </summary>
    public static class ReportingExample
    {
        private class ColorScheme : ITableColorScheme
        {
            public Color HeaderRowBackgroundColor => Color.SteelBlue;
            public Color HeaderRowTextColor => Color.White;
            public Color AlternatingRowBackgroundColor => Color.Gainsboro;
            public Color BorderColor => Color.Gray;
        }

        public static void Run(string[] args)
        {
            var path = args.Length > 0 ? args[0] : "report.pdf";

            var png = new MemoryStream();
            using (var picture = new Image<Rgba32>(200, 100))
            {
                // Red follows x (0 to 199) and green is twice y (0 to 198), so both stay within a
                // byte; blue is fixed at 160.
                for (var x = 0; x < 200; x++)
                    for (var y = 0; y < 100; y++)
                        picture[x, y] = new Rgba32((byte)x, (byte)(2 * y), 160);
                picture.SaveAsPng(png);
            }

            var table = new DocumentTable(new ColorScheme()) { Title = "Holes", IsFirstRowHeader = true, ShowBorders = true };
            table.Columns.Add(new DocumentTableColumn());
            table.Columns.Add(new DocumentTableColumn { HorizontalContentAlignment = HorizontalAlignment.Right, HorizontalHeaderAlignment = HorizontalAlignment.Right });
            // Because IsFirstRowHeader is set, this first row becomes the header.
            table.AddRow("Hole", "Length (m)");
            table.AddRow("H1", "12.5");
            table.AddRow("H2", "7.25");
            table.AddRow("H3", "3.0");

            var report = new ReportDocument { Title = "Drilling report", Subtitle = "Round 7", FooterText = "Example report" };
            report.AddSection(new DocumentSection
            {
                Elements = { new DocumentHeading { Text = "Holes drilled" }, table, new DocumentPngImage { PngMemoryStream = png } }
            });

            var written = new GarvobexPdfDocumentWriterFactory().Create().WriteDocument(new WriteDocumentParameters
            {
                Path = path, ReportDocument = report, CompanyName = "Example", ApplicationName = "Reporting"
            });
            Console.WriteLine(written ? "wrote " + Path.GetFullPath(path) : "could not write " + path);
        }
    }
}
