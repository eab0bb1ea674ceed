/*
 * Renders a report document into a Word file built from a template, visiting the report's sections
 * and elements in turn. WriteDocument stores the parameters and runs the whole build inside a
 * temporary-file scope, so images held only as PNG streams can be written to disk before Word
 * inserts them. Any exception is logged and turned into a false result.
 * WriteDocumentWithoutErrorHandling fixes the order of the steps: open the template, create the
 * fonts, set the footer, write the title, write the sections, then save. Each Visit method appends
 * one element at the current selection, and two flags shared across visits decide when a section
 * break or extra spacing is inserted. Images are scaled to fit the usable area of the current page
 * orientation.
 */
using System;
using System.Linq;
using ValleVex.AcMath;
using ValleVex.AcMath.Calculators;
using ValleVex.Io;
using ValleVex.Io.TempFile;
using ValleVex.Logging;
using ValleVex.Reporting.OfficeInterop;
using ValleVex.Reporting.WordTable;
using Microsoft.Office.Interop.Word;
using Font = Microsoft.Office.Interop.Word.Font;

namespace ValleVex.Reporting
{
    public abstract class WordDocumentWriterBase : IReportDocumentWriter, IDocumentElementVisitor
    {
        private readonly ILogger _logger;
        private readonly PointUnitConverter _pointUnitConverter;
        private readonly IWordDocumentGenerator _wordGenerator;
        private readonly IFileGateway _fileGateway;
        private readonly WordTableCreator _wordTableCreator;
        private readonly BoxedTableCreator _boxedTableCreator;

        /// <summary>
        /// Set by WriteDocument before anything else runs; every later step reads the report and
        /// the target path from it.
        /// </summary>
        private WriteDocumentParameters _parameters;
        /// <summary>
        /// Temporary-file scope of the current run, usable only inside the callback passed to
        /// TempFile.Run; SaveImageStreamToFile asks it for PNG paths.
        /// </summary>
        private ITempFilesContainer _scope;

        private Font _headerFont;
        private Font _documentTextFont;
        /// <summary>
        /// False until the first section has been written; once true, each further section starts
        /// with a section break.
        /// </summary>
        private bool _recreateSection;
        /// <summary>
        /// True once the current section has emitted at least one element; tables use it to add a
        /// gap only when something comes before them.
        /// </summary>
        private bool _sectionContainsElements;
        private Font _heading2Font;

        /// <summary>
        /// Path of the Word template that derived writers supply; CreateDocument opens it as the
        /// base of every generated document.
        /// </summary>
        protected abstract string TemplateFilePath { get; }
        private const double A4Height = 29.7;
        private const double A4Width = 21.0;
        private const double LeftMarginInCentimeter = 2d;
        private const double RightMarginInCentimeter = 2d;
        private const double TopMarginInCentimeter = 3d;
        private const double BottomMarginInCentimeter = 3d;
        /// <summary>
        /// The usable area in centimetres is the A4 page minus its margins: landscape width 29.7 −
        /// 2 − 2 = 25.7 and height 21 − 3 − 3 = 15; portrait width 21 − 2 − 2 = 17 and height 29.7
        /// − 3 − 3 = 23.7.
        /// </summary>
        private const double AvailableLandscapeWidth = 25.7;
        private const double AvailableLandscapeHeight = 15;
        private const double AvailablePortraitWidth = 17;
        private const double AvailablePortraitHeight = 23.7;

        protected WordDocumentWriterBase(
            ILogger logger,
            PointUnitConverter pointUnitConverter,
            IWordDocumentGenerator wordGenerator,
            IFileGateway fileGateway,
            IWordTableStyle tableStyle)
        {
            _logger = logger;
            _pointUnitConverter = pointUnitConverter;
            _wordGenerator = wordGenerator;
            _fileGateway = fileGateway;

            // Both table builders share the writer's generator and the same injected table style,
            // so they write into the same document at the same selection.
            _boxedTableCreator = new BoxedTableCreator(_wordGenerator, tableStyle);
            _wordTableCreator = new WordTableCreator(_wordGenerator, tableStyle);
        }

        /// <summary>
        /// Returns true when the document was built and saved, and false when any step threw; the
        /// exception is only logged together with the target path and is never rethrown.
        /// </summary>
        public virtual bool WriteDocument(WriteDocumentParameters parameters)
        {
            _parameters = parameters;
            try
            {
                // The scope is kept in a field because SaveImageStreamToFile is reached deep
                // inside the visitor calls, not through this lambda.
                new TempFile(_fileGateway).Run(scope =>
                {
                    _scope = scope;
                    WriteDocumentWithoutErrorHandling();
                });
                return true;
            }
            catch (Exception exception)
            {
                _logger.Error("Failed to write Word document to path: " + _parameters.Path, exception);
                return false;
            }
        }

        /// <summary>
        /// Order matters here: the generator has no document until CreateDocument runs, the fonts
        /// used by the title and headers exist only after InitializeResources, and SaveAs must come
        /// after all content has been inserted.
        /// </summary>
        private void WriteDocumentWithoutErrorHandling()
        {
            CreateDocument();
            InitializeResources();
            SetFooterText();
            SetTitle();
            CreateSections();
            _wordGenerator.SaveAs(_parameters.Path);
        }

        private void SetTitle()
        {
            // The title line is written only when the report title has visible characters;
            // otherwise the document starts directly with the first section.
            if (!_parameters.ReportDocument.Title.IsNullOrWhiteSpace())
            {
                _wordGenerator.SetAlignment(WdParagraphAlignment.wdAlignParagraphLeft);
                _wordGenerator.InsertTextLine(_parameters.ReportDocument.Title, _headerFont);
            }
        }

        private void InitializeResources()
        {
            _headerFont = new FontClass {Name = "Arial", Size = 28, Bold = 1, Color = WdColor.wdColorBlack};
            _heading2Font = new FontClass {Name = "Arial", Size = 16, Bold = 1, Color = WdColor.wdColorBlack};
            _documentTextFont = new FontClass {Name = "Arial", Size = 12, Color = WdColor.wdColorBlack};
            _boxedTableCreator.InitializeResources();
            _wordTableCreator.InitializeResources();
        }

        private void SetFooterText()
        {
            _wordGenerator.SetFooterLeftTextProperty(_parameters.ReportDocument.FooterText);
            _wordGenerator.UpdateFields();
        }

        private void CreateDocument()
        {
            // Both flags are reset, so a reused writer again writes its first section without a
            // leading section break.
            _wordGenerator.CreateDocumentFromWordTemplate(TemplateFilePath);
            _sectionContainsElements = false;
            _recreateSection = false;
        }

        private void CreateSections()
        {
            foreach (var section in _parameters.ReportDocument.Sections)
            {
                section.Accept(this);
            }
        }

        /// <summary>
        /// A break is inserted before every section except the first. Orientation is set per
        /// section, and because AvailableWidth and AvailableHeight read it back from the generator,
        /// every image in the section is sized for that orientation.
        /// </summary>
        public void Visit(DocumentSection section)
        {
            if (_recreateSection)
            {
                _sectionContainsElements = false;
                _wordGenerator.InsertSectionBreak();
            }
            _wordGenerator.Orientation = section.Orientation == DocumentPageOrientation.Landscape
                ? WdOrientation.wdOrientLandscape
                : WdOrientation.wdOrientPortrait;
            CreateSectionHeader(section);

            foreach (var sectionElement in section.Elements)
            {
                sectionElement.Accept(this);
                // The flag is set after the element has been written, so the first table of a
                // section sees false and gets no leading gap, while a table that follows any
                // element gets one.
                _sectionContainsElements = true;
            }

            // From now on every section visit starts with a break.
            _recreateSection = true;
        }

        public void Visit(DocumentHeading heading)
        {
            _wordGenerator.AddEmptySpace(0.3);
            _wordGenerator.InsertTextLine(heading.Text, _heading2Font);
            _wordGenerator.AddEmptySpace(0.2);
        }

        public void Visit(DocumentImage image)
        {
            _wordGenerator.AddEmptySpace(0.5);
            InlineShape imageShape = _wordGenerator.InsertImage(image.Path);
            AdjustImageSize(imageShape, AvailableWidth, AvailableHeight);
        }

        public void Visit(DocumentBitmap documentBitmap)
        {
            _wordGenerator.AddEmptySpace(0.5);
            InlineShape imageShape = _wordGenerator.InsertBitmap(documentBitmap.Bitmap);
            AdjustImageSize(imageShape, AvailableWidth, AvailableHeight);
        }

        public void Visit(DocumentPngImage documentPngImage)
        {
            if(documentPngImage.AddNewLineBefore)
                _wordGenerator.AddEmptySpace(0.5);
            // The PNG stream is saved to a temporary file first, because this element is then
            // inserted by path, the same way as DocumentImage.
            var path = SaveImageStreamToFile(documentPngImage);
            InlineShape imageShape = _wordGenerator.InsertImage(path);
            var availableWidthToUse = GetAvailableWidthToUse(documentPngImage);
            AdjustImageSize(imageShape, availableWidthToUse, AvailableHeight);
        }

        public void Visit(DocumentImageTable documentImageTable)
        {
            // ImageBuilders is a nested sequence; SelectMany flattens it so every callback runs in
            // order, and each image is placed below the previous one with its own gap rather than
            // in a grid.
            foreach (var createImageCallback in documentImageTable.ImageBuilders.SelectMany(x => x))
            {
                _wordGenerator.AddEmptySpace(0.5);
                // The callback receives the usable width and height in centimetres, and its image
                // is copied into a new Bitmap before insertion.
                var inlineShape = _wordGenerator.InsertBitmap(new System.Drawing.Bitmap(createImageCallback(AvailableWidth, AvailableHeight)));                                    
                AdjustImageSize(inlineShape, AvailableWidth, AvailableHeight);
            }
        }

        public void Visit(DocumentImageStream documentImageStream)
        {
            _wordGenerator.AddEmptySpace(0.5);
            InlineShape imageShape = _wordGenerator.InsertBitmap(new System.Drawing.Bitmap(documentImageStream.CreateImage()));
            AdjustImageSize(imageShape, AvailableWidth, AvailableHeight);
        }
        
        private double AvailableWidth => _wordGenerator.Orientation == WdOrientation.wdOrientLandscape
            ? AvailableLandscapeWidth
            : AvailablePortraitWidth;

        private double AvailableHeight => _wordGenerator.Orientation == WdOrientation.wdOrientLandscape
            ? AvailableLandscapeHeight
            : AvailablePortraitHeight;

        /// <summary>
        /// Half-size PNGs get half of the usable width, for example 17 × 0.5 = 8.5 cm in portrait
        /// or 25.7 × 0.5 = 12.85 cm in landscape; every other size gets the full width.
        /// </summary>
        private double GetAvailableWidthToUse(DocumentPngImage documentPngImage)
        {
            switch (documentPngImage.ImageSize)
            {
                case DocumentPngImage.PngSize.Half:
                    return AvailableWidth * 0.5;
                default:
                    return AvailableWidth;
            }
        }
        
        private string SaveImageStreamToFile(DocumentPngImage documentPngImage)
        {
            // The path comes from the current run's scope, so this works only while WriteDocument
            // is executing.
            var path = _scope.GetTempFilePath("png");
            var stream = documentPngImage.PngMemoryStream;
            _fileGateway.TrySaveEntireStream(stream, path);
            return path;
        }

        /// <summary>
        /// Fits an inserted shape into a box given in centimetres. The box is converted to
        /// millimetres (× 10) and then to points, the shape's current size is compared with it, and
        /// both sides are multiplied by the single factor from ScaleToFitToContainerCalculator. For
        /// example, a portrait box of 17 × 23.7 cm becomes 170 × 237 mm before the conversion to
        /// points.
        /// </summary>
        private void AdjustImageSize(InlineShape imageShape, double availableWidthInCentimeter, double availableHeightInCentimeter)
        {
            imageShape.LockAspectRatio = Microsoft.Office.Core.MsoTriState.msoTrue;
            var availableWidth = _pointUnitConverter.FromMillimeter(availableWidthInCentimeter * 10);
            var availableHeight = _pointUnitConverter.FromMillimeter(availableHeightInCentimeter * 10);

            var acPoint = new AcPoint(imageShape.Width, imageShape.Height);
            var availableSpace = new AcPoint(availableWidth, availableHeight);

            double scale = new ScaleToFitToContainerCalculator().GetScalesFor(acPoint, availableSpace);

            // The double scale is narrowed to float because InlineShape sizes are floats; applying
            // the same factor to both sides keeps the ratio.
            var scaledWidth = imageShape.Width * (float) scale;
            var scaledHeight = imageShape.Height * (float) scale;
            imageShape.Width = scaledWidth;
            imageShape.Height = scaledHeight;
        }

        /// <summary>
        /// Each text paragraph gets a 0.8 gap and is set back to left alignment, because
        /// CreateSectionHeader can leave the alignment at right.
        /// </summary>
        public void Visit(DocumentText text)
        {
            _wordGenerator.AddEmptySpace(0.8);
            _wordGenerator.SetAlignment(WdParagraphAlignment.wdAlignParagraphLeft);
            _wordGenerator.InsertTextLine(text.Text, _documentTextFont);
        }

        /// <summary>
        /// The primary and secondary header lines are each written only when they are not blank;
        /// the primary is left-aligned, the secondary right-aligned, and both use the 28 pt title
        /// font.
        /// </summary>
        private void CreateSectionHeader(DocumentSection section)
        {
            if (!section.Header.Primary.IsNullOrWhiteSpace())
            {
                _wordGenerator.SetAlignment(WdParagraphAlignment.wdAlignParagraphLeft);
                _wordGenerator.InsertTextLine(section.Header.Primary, _headerFont);
            }

            if (!section.Header.Secondary.IsNullOrWhiteSpace())
            {
                _wordGenerator.SetAlignment(WdParagraphAlignment.wdAlignParagraphRight);
                _wordGenerator.InsertTextLine(section.Header.Secondary, _headerFont);
            }
        }

        /// <summary>
        /// A one-unit gap separates the table from earlier content of the same section. Afterwards
        /// the selection is moved to the end of the document so that following elements are
        /// inserted after the table, not inside it.
        /// </summary>
        public void Visit(DocumentTable table)
        {
            if (_sectionContainsElements)
                _wordGenerator.AddEmptySpace(1);
            _wordTableCreator.AddWordTable(table);
            _wordGenerator.MoveSelectionToEndOfDocument();
        }

        /// <summary>
        /// Uses the same spacing and selection handling as plain tables, but the table is built
        /// cell by cell by BoxedTableCreator.
        /// </summary>
        public void Visit(DocumentBoxedTable boxedTable)
        {
            if (_sectionContainsElements)
                _wordGenerator.AddEmptySpace(1);
            _boxedTableCreator.AddBoxedTable(boxedTable);
            _wordGenerator.MoveSelectionToEndOfDocument();
        }
    }
}
