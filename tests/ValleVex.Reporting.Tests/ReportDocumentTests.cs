/*
 * Builds one report document with text, a table, images and a second section, and writes it
 * through the PDF writer, a Word writer assembled from table-style decorators, and an Excel table
 * writer. The PDF test opens the written file with PdfSharpCore to check metadata, page
 * orientation and the image count. The Word test reads the written file as lines and checks the
 * table rows with their shading. The last test checks that each writer returns false when it
 * cannot write. TempFolderTests gives every test its own folder of uniquely named files.
 */
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.Advanced;
using PdfSharpCore.Pdf.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using ValleVex.Io;
using ValleVex.Logging;
using ValleVex.Reporting.DataStructures.Tabular;
using ValleVex.Reporting.DataStructures.Tabular.Cells;
using ValleVex.Reporting.OfficeInterop;
using ValleVex.Reporting.WordTable;
using ValleVex.Reporting.WordTable.StyleDecorators;
using ValleVex.Reporting.WordTable.Styling;
using Color = System.Drawing.Color;
using Table = ValleVex.Reporting.DataStructures.Tabular.Table;

namespace ValleVex.Reporting.Tests
{
    public abstract class TempFolderTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance; xUnit builds an instance per test and calls Dispose after
        /// it, which removes the folder.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

        /// <summary>
        /// Gives a new GUID name on each call, so paths never clash within a test. Nothing is
        /// created on disk.
        /// </summary>
        protected string TempPath(string extension) => Path.Combine(_folder, Guid.NewGuid() + "." + extension);

        public void Dispose() => Directory.Delete(_folder, true);
    }

    public class ReportDocumentTests : TempFolderTests
    {
        /// <summary>
        /// The colour scheme handed to every DocumentTable and DocumentBoxedTable in these tests.
        /// </summary>
        private class ColorScheme : ITableColorScheme
        {
            public Color HeaderRowBackgroundColor => Color.Navy;
            public Color HeaderRowTextColor => Color.White;
            public Color AlternatingRowBackgroundColor => Color.LightGray;
            public Color BorderColor => Color.Gray;
        }

        /// <summary>
        /// Does nothing itself; it is the innermost style that the decorators in CreateWordWriter
        /// wrap.
        /// </summary>
        private class PlainTableStyle : IWordTableStyle
        {
            public void StyleTable(DocumentTable documentTable, Microsoft.Office.Interop.Word.Table wordTable)
            {
            }
        }

        /// <summary>
        /// Supplies the template path that the base writer reads through TemplateFilePath.
        /// Everything else comes from the base, with a null logger and a real file gateway.
        /// </summary>
        private class ReportWordWriter : WordDocumentWriterBase
        {
            private readonly string _templateFilePath;

            public ReportWordWriter(string templateFilePath, IWordDocumentGenerator generator, IWordTableStyle tableStyle)
                : base(new NullLogger(), new PointUnitConverter(), generator, new FileGateway(new NullLogger()), tableStyle)
            {
                _templateFilePath = templateFilePath;
            }

            protected override string TemplateFilePath => _templateFilePath;
        }

        /// <summary>
        /// A solid-colour PNG of the given size, saved into a new memory stream.
        /// </summary>
        private static MemoryStream Png(int width, int height)
        {
            var stream = new MemoryStream();
            using (var image = new Image<Rgba32>(width, height, new Rgba32(200, 40, 40)))
            {
                image.SaveAsPng(stream);
            }
            return stream;
        }

        private ReportDocument BuildReport()
        {
            // The image is written to disk because DocumentImage takes a path, while
            // DocumentPngImage below takes a stream.
            var imagePath = TempPath("png");
            File.WriteAllBytes(imagePath, Png(120, 60).ToArray());

            // The first row is the header. The first column takes 60 percent of the width and the
            // second is right-aligned.
            var table = new DocumentTable(new ColorScheme()) { Title = "Holes", IsFirstRowHeader = true, ShowBorders = true };
            table.Columns.Add(new DocumentTableColumn { WidthInPercent = 60 });
            table.Columns.Add(new DocumentTableColumn { HorizontalContentAlignment = HorizontalAlignment.Right });
            table.AddRow("Hole", "Length");
            table.AddRow("H1", "12.5");
            // H2's second cell carries its own yellow, which the Word output shows as cell 2
            // shading.
            table.AddRow(new StringCell("H2"), new Cell("7.25", Color.Yellow));
            table.AddRow("H3", "3.0");

            // The header texts Site A and Round 7 show up as lines in the Word output.
            var section = new DocumentSection { Header = { Primary = "Site A", Secondary = "Round 7" } };
            section.Elements.Add(new DocumentHeading { Text = "Drilling" });
            section.Elements.Add(new DocumentText { Text = "Three holes were drilled." });
            section.Elements.Add(table);
            section.Elements.Add(new DocumentImage { Path = imagePath });
            // Drawn at half size, with a new line before it.
            section.Elements.Add(new DocumentPngImage { PngMemoryStream = Png(60, 30), ImageSize = DocumentPngImage.PngSize.Half, AddNewLineBefore = true });

            var report = new ReportDocument { Title = "Round report", Subtitle = "Tunnel 1", FooterText = "Confidential" };
            report.AddSection(section);
            return report;
        }

        private static ReportWordWriter CreateWordWriter(string templateFilePath)
        {
            var generator = new WordDocumentGenerator();
            var colorStyler = new TableColorStyler();
            // Each decorator receives the style built so far, so PlainTableStyle is innermost and
            // TableTitleHeaderStyleDecorator outermost.
            IWordTableStyle style = new ColumnWidthStyleDecorator(new PlainTableStyle());
            style = new TableWidthStyleDecorator(style);
            style = new ColumnAlignmentStyleDecorator(style, generator);
            style = new AlternateRowColorsStyleDecorator(style, colorStyler);
            style = new CellSpecificColorsStyleDecorator(style, colorStyler);
            style = new TableTitleHeaderStyleDecorator(style, new WordCellMerger());
            return new ReportWordWriter(templateFilePath, generator, style);
        }

        private string CreateTemplate()
        {
            var path = TempPath("dotx");
            // An empty file with a .dotx extension, whose path serves as the template.
            File.WriteAllText(path, "");
            return path;
        }

        private static int ImageCount(PdfPage page)
        {
            // Counts the page's XObjects whose Subtype is /Image; a page with no XObject
            // dictionary counts 0. Each entry is taken as an indirect reference.
            var images = page.Resources.Elements.GetDictionary("/XObject");
            return images?.Elements.Values.Count(x => ((PdfDictionary)((PdfReference)x).Value).Elements.GetName("/Subtype") == "/Image") ?? 0;
        }

        [Fact]
        public void WritesReportAsPdf()
        {
            var report = BuildReport();
            // Two columns, two rows per page, and one row of two callbacks that each return a
            // 40×40 PNG whatever width and height they are given.
            var grid = new DocumentImageTable
            {
                NumberOfColumns = 2,
                RowsPerPage = 2,
                RowInterspaceInCm = 0.5,
                ImageBuilders = new[] { new List<DocumentImageTable.CreateImageCallback> { (w, h) => Png(40, 40), (w, h) => Png(40, 40) } }
            };
            // The landscape section comes last, so the last page is wider than it is tall while
            // the first page stays portrait.
            report.AddSection(new DocumentSection { Orientation = DocumentPageOrientation.Landscape, Elements = { grid, new DocumentImageStream(() => Png(80, 40)) } });
            var path = TempPath("pdf");

            var written = new GarvobexPdfDocumentWriterFactory().Create().WriteDocument(new WriteDocumentParameters
            {
                Path = path, ReportDocument = report, CompanyName = "Acme", ApplicationName = "Manager"
            });

            Assert.True(written);
            using var pdf = PdfReader.Open(path, PdfDocumentOpenMode.ReadOnly);
            Assert.Equal("Round report", pdf.Info.Title);
            // The author is the company and application names joined by a space.
            Assert.Equal("Acme Manager", pdf.Info.Author);
            Assert.True(pdf.Pages[0].Width < pdf.Pages[0].Height);
            Assert.True(pdf.Pages[pdf.PageCount - 1].Width > pdf.Pages[pdf.PageCount - 1].Height);
            // The image from a path, the PNG stream, the two grid images and the image stream.
            Assert.Equal(5, pdf.Pages.Cast<PdfPage>().Sum(ImageCount));
        }

        [Fact]
        public void WritesReportAsWordDocumentOnTheStandIn()
        {
            var report = BuildReport();
            var totals = new DocumentTable(new ColorScheme()) { Title = "Totals" };
            totals.Columns.Add(new DocumentTableColumn());
            totals.Columns.Add(new DocumentTableColumn());
            totals.AddRow("Drilled", "22.75 m");
            totals.AddRow(new StringCell("Charged"), new Cell("18 kg", Color.Orange));
            var note = new DocumentBoxedTable(new ColorScheme()) { Title = "Note" };
            note.Columns.Add(new DocumentTableColumn());
            note.AddRow("Check the rock bolts.");
            // The Totals table and the boxed Note table go in a landscape section after the report
            // built above.
            report.AddSection(new DocumentSection { Orientation = DocumentPageOrientation.Landscape, Elements = { totals, note } });
            var path = TempPath("doc");

            Assert.True(CreateWordWriter(CreateTemplate()).WriteDocument(new WriteDocumentParameters { Path = path, ReportDocument = report }));

            var lines = File.ReadAllLines(path);
            // Superset requires every listed text, the footer with its left label among them, to
            // be one of the file's trimmed lines.
            Assert.Superset(new HashSet<string> { "FooterTextLeft: Confidential", "Round report", "Site A", "Round 7", "Drilling", "Three holes were drilled." }, lines.Select(x => x.Trim()).ToHashSet());
            // Right-aligned second column, alternate rows shaded from Word row 2 on, the yellow cell.
            Assert.Equal(new[]
            {
                "| Hole | Length |",
                "| H1   |   12.5 |  (shading #EBEBEB)",
                "| H2   |   7.25 |  (shading cell 2 #FFFF00)",
                "| H3   |    3.0 |  (shading #EBEBEB)"
            }, lines.SkipWhile(x => !x.StartsWith("| Hole")).Take(4));
            // Two picture lines, for the path image and the PNG stream from BuildReport; the added
            // section holds no images.
            Assert.Equal(2, lines.Count(x => x.Contains("picture")));
            // Without a header row the title is the first table line, merged over all columns, and
            // each cell colour stays on its own row.
            Assert.Equal(new[] { "| Totals            |", "| Drilled | 22.75 m |  (shading #EBEBEB)", "| Charged | 18 kg   |  (shading cell 2 #FFA500)" }, lines.SkipWhile(x => !x.StartsWith("| Totals")).Take(3));
            Assert.Equal(new[] { "| Note                  |", "| Check the rock bolts. |  (shading #EBEBEB)" }, lines.SkipWhile(x => !x.StartsWith("| Note")).Take(2));
        }

        private class TwoTableReport : ReportBase
        {
            public (Microsoft.Office.Interop.Word.Table Second, Microsoft.Office.Interop.Word.Table Answered) CreateTwoTables(string templateFilePath)
            {
                // Starts a document from the template, adds a 1×1 table and then a 2×1 table, and
                // returns the second table beside what GetSecondTable gives.
                CreateDocumentFromWordTemplate(templateFilePath);
                CreateTableFitToWindow(1, 1);
                return (CreateTableFitToWindow(2, 1), GetSecondTable());
            }
        }

        [Fact]
        public void GetSecondTableAnswersTheSecondTable()
        {
            var (second, answered) = new TwoTableReport().CreateTwoTables(CreateTemplate());
            // Same checks that both are one and the same object, not just equal content.
            Assert.Same(second, answered);
        }

        [Theory]
        [InlineData("pdf")]
        [InlineData("pdf with a boxed table")]
        [InlineData("word")]
        [InlineData("excel")]
        public void WriterAnswersFalseInsteadOfThrowing(string writer)
        {
            // TempPath only forms a name, so the missing-folder directory never exists and no file
            // can be created under it.
            var path = Path.Combine(TempPath("missing-folder"), "out");
            var report = BuildReport();
            var table = new Table();
            table.AddRow("a", "b");
            var tableWriter = new TableWriter(new FileGateway(new NullLogger()), new ExcelWriter(new NullLogger()));
            if (writer == "pdf with a boxed table")
            {
                // This case writes to a usable path but adds a boxed table with no columns or
                // rows, so the failure comes from the content.
                path = TempPath("pdf");
                report.Sections[0].Elements.Add(new DocumentBoxedTable(new ColorScheme()));
            }
            var parameters = new WriteDocumentParameters { Path = path, ReportDocument = report };

            // Any writer name other than word or excel goes to the PDF writer, both pdf cases
            // included.
            var written = writer switch
            {
                "word" => CreateWordWriter(CreateTemplate()).WriteDocument(parameters),
                "excel" => tableWriter.WriteExcelFile(path, table),
                _ => new GarvobexPdfDocumentWriterFactory().Create().WriteDocument(parameters)
            };

            // Each writer is expected to catch its failure and return false.
            Assert.False(written);
        }
    }
}
