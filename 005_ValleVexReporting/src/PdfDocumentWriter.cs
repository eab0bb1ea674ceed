/*
 * Renders a report document model into a PDF file with MigraDocCore. WriteDocument stores the
 * parameters, opens a temp-file scope and runs a fixed sequence: it creates fonts, builds the
 * MigraDoc document with its margins and first section, and lets the injected header generator
 * write into that section. It then walks the report's sections through the visitor methods and
 * renders and saves to the parameters' path. Each Visit overload appends one kind of element
 * (heading, text, image, image grid, data table) to the current section. The section visit also
 * sets orientation, page header text and the footer. State is kept in instance fields between
 * these calls, and any exception is logged and turned into a false result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using ValleVex.Io;
using ValleVex.Io.TempFile;
using ValleVex.Logging;
using ValleVex.Reporting.DataStructures.Tabular;
using ValleVex.Reporting.DataStructures.Tabular.Cells;
using ValleVex.Reporting.Pdf;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using Orientation = MigraDocCore.DocumentObjectModel.Orientation;
using Paragraph = MigraDocCore.DocumentObjectModel.Paragraph;
using Row = MigraDocCore.DocumentObjectModel.Tables.Row;
using Cell = MigraDocCore.DocumentObjectModel.Tables.Cell;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Color = System.Drawing.Color;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;
using ImageSource = MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource;

namespace ValleVex.Reporting {

    /// <summary>
    /// Serves both as the writer entry point and as the visitor that sections and elements call
    /// back through Accept; the visitor methods rely on fields set during WriteDocument.
    /// </summary>
    public class PdfDocumentWriter : IPdfDocumentWriter, IReportDocumentWriter, IDocumentElementVisitor {
        private readonly ValleVex.Logging.ILogger _logger;
        private readonly IPdfDocumentHeaderGenerator _pdfDocumentHeaderGenerator;
        private readonly IPdfDocumentFooterGenerator _pdfDocumentFooterGenerator;
        private readonly IPdfDocumentColumnWidthCalculator _pdfDocumentColumnWidthCalculator;
        private readonly IFileGateway _fileGateway;

        /// <summary>
        /// Per-run state, set in WriteDocument, inside the temp-file scope and in CreateDocument;
        /// _pdfSection is replaced by Visit(DocumentSection) whenever a new MigraDoc section is
        /// started.
        /// </summary>
        private WriteDocumentParameters _parameters;
        private ITempFilesContainer _tempFilesContainer;
        private Document _pdfDocument;
        private Section _pdfSection;

        private Font _tableContentFont;
        private Font _boldFooterText;
        private Font _defaultFont;

        /// <summary>
        /// False until the first report section is finished, so that section reuses the MigraDoc
        /// section the document header was written into; every later report section gets a fresh
        /// one.
        /// </summary>
        private bool _recreateSection;
        /// <summary>
        /// Decides whether a table gets 1.0cm of space above it; it is set by CreateHeader and
        /// after each element, and cleared only when a new MigraDoc section is started.
        /// </summary>
        private bool _sectionContainsElements;
        private Font _heading2Font;

        /// <summary>
        /// A4 page size in centimetres; the available sizes below equal the page minus these
        /// margins.
        /// </summary>
        private const double A4Height = 29.7;
        private const double A4Width = 21.0; 

        private const double TopMargin = 2.5;
        private const double BottomMargin = 3;
        private const double LeftMargin = 2;
        private const double RightMargin = 2;

        /// <summary>
        /// Portrait width is 21 − 2 − 2 = 17 and landscape width 29.7 − 2 − 2 = 25.7; heights are
        /// likewise 29.7 − 2.5 − 3 = 24.2 and 21 − 2.5 − 3 = 15.5.
        /// </summary>
        private const double AvailableLandscapeWidth = 25.7;
        private const double AvailablePortraitWidth = 17;

        private const double AvailableLandscapeHeight = 15.5;
        private const double AvailablePortraitHeight = 24.2;

        private const string ArialFont = "Arial";
        private const int BreadTextSize = 12;

        public PdfDocumentWriter( ValleVex.Logging.ILogger logger,
                                 IFileGateway fileGateway,
                                 IPdfDocumentHeaderGenerator pdfDocumentHeaderGenerator,
                                 IPdfDocumentFooterGenerator pdfDocumentFooterGenerator,
                                 IPdfDocumentColumnWidthCalculator pdfDocumentColumnWidthCalculator ) {

            // Sets MigraDocCore's static image loader used by ImageSource.FromFile, but only if
            // none is assigned yet, so later writers keep the first loader.
            ImageSource.ImageSourceImpl ??= new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();
            _logger = logger;
            _fileGateway = fileGateway;
            _pdfDocumentHeaderGenerator = pdfDocumentHeaderGenerator;
            _pdfDocumentFooterGenerator = pdfDocumentFooterGenerator;
            _pdfDocumentColumnWidthCalculator = pdfDocumentColumnWidthCalculator;
        }

        /// <summary>
        /// Returns true when the whole document was rendered and saved, and false after logging any
        /// exception, including the NotSupportedException thrown for a boxed table.
        /// </summary>
        public virtual bool WriteDocument( WriteDocumentParameters parameters ) {
            _parameters = parameters;

            try {
                // The scope passed to the callback is kept in _tempFilesContainer so that image
                // visits and the header and footer generators can request temp file paths while
                // the document is built.
                new TempFile( _fileGateway ).Run( scope => {
                    _tempFilesContainer = scope;
                    WriteDocumentWithoutErrorHandling();
                } );

                return true;
            } catch( Exception ex ) {
                _logger.Error( "Failed to write PDF document to path: " + _parameters.Path, ex );
                return false;
            }
        }

        /// <summary>
        /// The order matters: the header generator needs the section made by CreateDocument, the
        /// visits need the fonts and that section, and saving must come last.
        /// </summary>
        private void WriteDocumentWithoutErrorHandling() {
            InitializeResources();
            CreateDocument();
            CreateHeader();
            CreateSections();
            SaveDocument();
        }

        private void InitializeResources() {
            _boldFooterText = new Font {
                Name = ArialFont,
                Size = BreadTextSize,
                Bold = true
            };

            _defaultFont = new Font {
                Name = ArialFont,
                Size = BreadTextSize,
                Bold = false
            };

            _tableContentFont = new Font {
                Name = ArialFont,
                Size = BreadTextSize
            };

            _heading2Font = new Font {
                Name = ArialFont,
                Size = 16,
                Color = Colors.Black,
                Bold = true
            };
        }

        private void SaveDocument() {
            // The true argument is the renderer's Unicode flag; RenderDocument lays out the pages
            // before Save writes the file.
            var renderer = new PdfDocumentRenderer( true ) { Document = _pdfDocument };
            renderer.RenderDocument();
            renderer.Save( _parameters.Path );
        }

        private void CreateDocument() {
            _pdfDocument = new Document();
            _pdfDocument.DefaultPageSetup.TopMargin = Unit.FromCentimeter( TopMargin );
            _pdfDocument.DefaultPageSetup.BottomMargin = Unit.FromCentimeter( BottomMargin );
            _pdfDocument.DefaultPageSetup.LeftMargin = Unit.FromCentimeter( LeftMargin );
            _pdfDocument.DefaultPageSetup.RightMargin = Unit.FromCentimeter( RightMargin );

            // Created here so that the header generator can write into it before any report
            // section is visited.
            _pdfSection = _pdfDocument.AddSection();
            _recreateSection = false;

            _pdfDocument.Info.Author = _parameters.CompanyName + " " + _parameters.ApplicationName;
            _pdfDocument.Info.Title = _parameters.ReportDocument.Title;
        }

        private void CreateSections() {
            foreach( DocumentSection section in _parameters.ReportDocument.Sections ) {
                section.Accept( this );
            }
        }

        public void Visit( DocumentSection section ) {
            // Only the first report section skips this branch and continues the section opened in
            // CreateDocument.
            if( _recreateSection ) {
                _sectionContainsElements = false;
                _pdfSection = _pdfDocument.AddSection();
            }

            // Orientation must be set before the elements are visited, because AvailableWidth and
            // AvailableHeight read it.
            _pdfSection.PageSetup.Orientation = section.Orientation == DocumentPageOrientation.Landscape ?
                Orientation.Landscape : Orientation.Portrait;

            CreateSectionHeader( section );

            foreach( IDocumentElement element in section.Elements ) {
                element.Accept( this );
                // Set after the element, so within a fresh section the first table gets no leading
                // space and later ones do.
                _sectionContainsElements = true;
            }

            // One footer is generated per MigraDoc section, after that section's content.
            CreateFooter();

            _recreateSection = true;
        }

        public void Visit( DocumentHeading heading ) {
            Paragraph paragraph = _pdfSection.AddParagraph();
            paragraph.Style = "Heading2";
            paragraph.Format.SpaceBefore = "0.3cm";
            paragraph.Format.SpaceAfter = "0.2cm";

            paragraph.AddFormattedText( heading.Text, _heading2Font );
        }

        public void Visit( DocumentImage image ) {
            AddImage( image.Path );
        }

        public void Visit( DocumentBitmap documentBitmap ) {
            // The bitmap is written to a temp path requested with "image" and then placed like a
            // file image.
            string tempPath = _tempFilesContainer.GetTempFilePath( "image" );
            documentBitmap.Bitmap.Save( tempPath );
            AddImage( tempPath );
        }

        public void Visit( DocumentPngImage documentPngImage ) {
            string tempPath = SaveImage( documentPngImage.PngMemoryStream );
            AddImage( tempPath );
        }

        public void Visit( DocumentImageTable documentImageTable ) {
            Table pdfTable = _pdfSection.AddTable();
            pdfTable.BottomPadding = GetCentimeterString( documentImageTable.RowInterspaceInCm );

            // Each grid cell gets an equal share of the width and height; for example, portrait
            // with 3 columns, 4 rows per page and a 0.5cm interspace gives 17 / 3 = 5.6667cm and
            // 24.2 / 4 − 0.5 − 0.1 = 5.45cm.
            double columnWidth = AvailableWidth / documentImageTable.NumberOfColumns;
            double rowHeight = AvailableHeight / documentImageTable.RowsPerPage - documentImageTable.RowInterspaceInCm - 0.1;

            for( int i = 0; i < documentImageTable.NumberOfColumns; ++i ) {
                pdfTable.AddColumn( GetCentimeterString( columnWidth ) );
            }

            // Each inner list is one row, and a callback's position selects its cell; the callback
            // gets the cell width and height and returns image data that SaveImage writes to a
            // temp png path.
            foreach( IList<DocumentImageTable.CreateImageCallback> rowBuilders in documentImageTable.ImageBuilders ) {
                Row pdfRow = pdfTable.AddRow();

                for( int index = 0; index < rowBuilders.Count; ++index ) {
                    string imagePath = SaveImage( rowBuilders[index].Invoke( columnWidth, rowHeight ) );

                    Cell pdfCell = pdfRow.Cells[index];
                    pdfCell.VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;
                    pdfCell.AddParagraph().AddImage( ImageSource.FromFile( imagePath ) );
                }
            }
        }

        public void Visit( DocumentImageStream documentImageStream ) {
            Table pdfTable = _pdfSection.AddTable();
            // A single full-width column with one row holds the image, with 0.5cm of padding
            // below.
            pdfTable.BottomPadding = GetCentimeterString( 0.5 );
            pdfTable.AddColumn( GetCentimeterString( AvailableWidth ) );

            Cell pdfCell = pdfTable.AddRow().Cells[0];
            pdfCell.VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment.Center;

            string imagePath = SaveImage( documentImageStream.CreateImage() );
            pdfCell.AddParagraph().AddImage( ImageSource.FromFile( imagePath ) );
        }

        /// <summary>
        /// Writes the stream to a new temp path from the current scope and returns that path for
        /// ImageSource.FromFile.
        /// </summary>
        private string SaveImage( MemoryStream memoryStream ) {
            string tempPath = _tempFilesContainer.GetTempFilePath("png");
            _fileGateway.TrySaveEntireStream( memoryStream, tempPath );
            return tempPath;
        }

        /// <summary>
        /// A 0.5cm empty frame separates the image from the content above it; the image is
        /// stretched to the full available width (17cm portrait, 25.7cm landscape), and its height
        /// follows from the locked aspect ratio.
        /// </summary>
        private void AddImage( string imagePath ) {
            AddEmptySpace( "0.5cm" );
            Image image = _pdfSection.AddImage( ImageSource.FromFile( imagePath ) );
            image.Width = GetCentimeterString( AvailableWidth );
            image.LockAspectRatio = true;
            image.RelativeVertical = RelativeVertical.Line;
            image.RelativeHorizontal = RelativeHorizontal.Margin;
        }

        public void Visit( DocumentText text ) {
            Paragraph paragraph = _pdfSection.AddParagraph();
            paragraph.Style = "Normal";
            paragraph.Format.SpaceBefore = "0.3cm";
            paragraph.Format.SpaceAfter = "0.2cm";

            paragraph.AddFormattedText( text.Text, _defaultFont );
        }

        private void CreateSectionHeader( DocumentSection section ) {
            // Blank header strings are skipped; primary text goes to the left and secondary text
            // to the right, both in the section's primary page header.
            if( !section.Header.Primary.IsNullOrWhiteSpace() ) {
                AddAlignedText( section.Header.Primary, ParagraphAlignment.Left );
            }

            if( !section.Header.Secondary.IsNullOrWhiteSpace() ) {
                AddAlignedText( section.Header.Secondary, ParagraphAlignment.Right );
            }
        }

        private void AddAlignedText( string text, ParagraphAlignment alignment ) {
            Paragraph paragraph = _pdfSection.Headers.Primary.AddParagraph();
            paragraph.Format.Alignment = alignment;
            // With line spacing set to exactly zero, each header paragraph adds no line height of
            // its own.
            paragraph.Format.LineSpacingRule = LineSpacingRule.Exactly;
            paragraph.Format.LineSpacing = "0.0cm";
            paragraph.AddFormattedText( text, _defaultFont );
        }

        private void CreateFooter() {
            // The fonts, temp scope and parameters are passed on so that the injected generator
            // can lay out the footer in the same style.
            _pdfDocumentFooterGenerator.Generate( _pdfSection, _parameters, _tempFilesContainer, _defaultFont, _boldFooterText );
        }

        public void Visit( DocumentTable table ) {
            AddHeading( table );

            Table pdfTable = CreateTable( table );

            // Data rows start at FirstDataRowIndex and keep their source indices, which AddRow
            // uses for alternating shading.
            for( int rowIndex = table.FirstDataRowIndex; rowIndex < table.Rows.Count; rowIndex++) {
                AddRow( pdfTable, table, rowIndex );
            }

            // Spacing is applied only after all rows exist, so the header row gets it too.
            for( int rowIndex = 0; rowIndex < pdfTable.Rows.Count; rowIndex++ ) {
                pdfTable.Rows[rowIndex].Format.SpaceBefore = "0.04cm";
                pdfTable.Rows[rowIndex].Format.SpaceAfter = "0.04cm";
            }
        }

        public void Visit( DocumentBoxedTable table ) {
            throw new NotSupportedException();
        }

        private void AddHeading( DocumentTable table ) {
            // There is no gap directly at a section's start, except in the first section, which
            // CreateHeader has already marked as containing elements.
            if( _sectionContainsElements ) {
                AddEmptySpace( "1.0cm" );
            }

            // The title becomes a separate heading only when the first row is a header; otherwise
            // CreateTable writes it into the merged header row. KeepWithNext keeps the heading on
            // the same page as the table.
            if( !table.Title.IsNullOrWhiteSpace() && table.IsFirstRowHeader ) {
                Paragraph paragraph = _pdfSection.AddParagraph();
                paragraph.Style = "Heading2";
                paragraph.Format.SpaceAfter = "0.2cm";
                paragraph.AddFormattedText( table.Title, _heading2Font );
                paragraph.Format.KeepWithNext = true;
            }
        }

        /// <summary>
        /// An empty text frame of the given height acts as vertical spacing.
        /// </summary>
        private void AddEmptySpace( string height ) {
            TextFrame frame = _pdfSection.AddTextFrame();
            frame.Height = height;
        }

        /// <summary>
        /// Uses four decimals plus "cm"; for example, 17 / 3 becomes "5.6667cm", a unit string
        /// MigraDoc accepts for widths and paddings.
        /// </summary>
        private string GetCentimeterString( double columnWidth ) {
            string widthString = columnWidth.ToStringInvariant( "0.0000" );
            widthString += "cm";
            return widthString;
        }

        private double AvailableWidth {
            get {
			    return _pdfSection.PageSetup.Orientation == Orientation.Landscape 
                    ? AvailableLandscapeWidth : AvailablePortraitWidth;
            }
        }

        private double AvailableHeight {
            get {
                return _pdfSection.PageSetup.Orientation == Orientation.Landscape ?
                    AvailableLandscapeHeight : AvailablePortraitHeight;
            }
        }

        /// <summary>
        /// Marks the first section as non-empty, so the first table after the document header gets
        /// spacing.
        /// </summary>
        private void CreateHeader() {
            _sectionContainsElements = true;
            _pdfDocumentHeaderGenerator.Generate( _parameters.ReportDocument, _pdfSection, _tempFilesContainer );
        }

        private Table CreateTable( DocumentTable table ) {
            Table pdfTable = _pdfSection.AddTable();

            CreateColumns( table, pdfTable );

            // The header row is created before any data row, so it is row 0 of the MigraDoc table.
            Row headerRow = CreateHeaderRow( pdfTable, table.ColorScheme );

            // With IsFirstRowHeader and at least one row, row 0's cells become column headers;
            // otherwise the title, if any, goes into a first cell merged across all columns.
            if( table.IsFirstRowHeader && table.Rows.Any() ) {
                WriteColumnHeaders( table, headerRow );
            }
            else {
                WriteTableHeader( table, headerRow );
            }

            if( table.ShowBorders ) {
                pdfTable.Borders = new Borders {
                    Color = ToMigraColor( table.ColorScheme.BorderColor )
                };
            }

            return pdfTable;
        }

        private Row CreateHeaderRow( Table pdfTable, ITableColorScheme colorScheme ) {
            Row pdfRow = pdfTable.AddRow();
            // HeadingFormat makes MigraDoc repeat this row at the top of each page the table
            // spans.
            pdfRow.HeadingFormat = true;
            pdfRow.Shading.Color = ToMigraColor( colorScheme.HeaderRowBackgroundColor );
            pdfRow.TopPadding = "0.1cm";
            pdfRow.BottomPadding = "0.1cm";
            return pdfRow;
        }

        /// <summary>
        /// Only R, G and B are copied, so the alpha channel is dropped.
        /// </summary>
        private static MigraDocCore.DocumentObjectModel.Color ToMigraColor( Color color ) {
            return new MigraDocCore.DocumentObjectModel.Color( color.R, color.G, color.B );
        }

        private void CreateColumns( DocumentTable table, Table pdfTable )
        {
            // The calculator receives the available width for the current orientation, and one
            // width per column is then read by index.
            var columnWidths = _pdfDocumentColumnWidthCalculator
                .CalculateColumnWidths( table.Columns, AvailableWidth )
                .ToList();

            for( var index = 0; index < table.Columns.Count; index++ )
            {
                Column pdfColumn = pdfTable.AddColumn( GetCentimeterString( columnWidths[index] ) );
                pdfColumn.Format.Alignment = GetAlignment( table.Columns[index].HorizontalContentAlignment );
            }
        }

        private void WriteTableHeader( DocumentTable table, Row firstRow ) {
            if( !table.Title.IsNullOrEmpty() ) {
                SetText( firstRow[0], table.Title, CreateHeaderFont( table.ColorScheme.HeaderRowTextColor ) );
            }

            IEnumerable<double> columnWidths = _pdfDocumentColumnWidthCalculator.CalculateColumnWidths( 
                table.Columns, AvailableWidth );

            // MergeRight counts the extra cells spanned, so with 4 widths the first cell covers
            // all 4 columns; the calculator is called again only to get that count.
            firstRow[0].MergeRight = columnWidths.Count() - 1;
        }

        private void WriteColumnHeaders( DocumentTable table, Row firstRow ) {
            for( int index = 0; index < table.ColumnCount; index++ ) {
                ParagraphAlignment paragraphAlignment = GetAlignment( table.Columns[index].HorizontalHeaderAlignment );
                // The text comes from row 0 of the source table, aligned by the column's header
                // alignment and coloured with the scheme's header text colour.
                SetText( firstRow[index], table[0, index].ToString(), CreateHeaderFont( table.ColorScheme.HeaderRowTextColor ),
                    paragraphAlignment );
            }
        }

        private static MigraDocCore.DocumentObjectModel.Font CreateHeaderFont( Color textColor ) {
            return new MigraDocCore.DocumentObjectModel.Font {
                Name = ArialFont,
                Size = BreadTextSize,
                Color = ToMigraColor( textColor )
            };
        }

        /// <summary>
        /// Any alignment value other than the three mapped ones throws KeyNotFoundException.
        /// </summary>
        private ParagraphAlignment GetAlignment( HorizontalAlignment alignment ) {
            return new Dictionary<HorizontalAlignment, ParagraphAlignment> {
                { HorizontalAlignment.Left, ParagraphAlignment.Left },
                { HorizontalAlignment.Right, ParagraphAlignment.Right },
                { HorizontalAlignment.Center, ParagraphAlignment.Center }
            }[alignment];
        }

        private void AddRow( Table pdfTable, DocumentTable table, int rowIndex ) {
            Row pdfRow = pdfTable.AddRow();

            // The parity of the source row index picks the shading; with FirstDataRowIndex 1, rows
            // 1, 3 and 5 are shaded and rows 2 and 4 are not.
            if( rowIndex.IsOdd()) {
                pdfRow.Shading.Color = ToMigraColor( table.ColorScheme.AlternatingRowBackgroundColor );
            }

            for( int index = 0; index < table.Columns.Count; index++ ) {
                ParagraphAlignment paragraphAlignment = 
                    GetAlignment( table.Columns[index].HorizontalContentAlignment );
                
                Cell pdfCell = pdfRow[index];
                ValleVex.Reporting.DataStructures.Tabular.Cells.Cell cell = table[rowIndex, index];

                SetText( pdfCell, cell.ToString(), _tableContentFont, paragraphAlignment );

                // A per-cell colour overrides the alternating row shading for that cell and,
                // unlike ToMigraColor, keeps the alpha value.
                if( cell.BackgroundColor.HasValue ) {
                    Color backgroundColor = cell.BackgroundColor.Value;
                    var color = new MigraDocCore.DocumentObjectModel.Color( backgroundColor.A, backgroundColor.R,
                        backgroundColor.G, backgroundColor.B );
                    pdfCell.Shading.Color = color;
                }

            }
        }

        /// <summary>
        /// Used for the merged title cell; unlike the overload below, it sets no explicit alignment
        /// on the paragraph.
        /// </summary>
        private void SetText( Cell cell, string text, MigraDocCore.DocumentObjectModel.Font font ) {
            cell.AddParagraph().AddFormattedText( text, font );
        }

        private void SetText( Cell cell, string text, MigraDocCore.DocumentObjectModel.Font font,
                              ParagraphAlignment alignment ) {
            Paragraph paragraph = cell.AddParagraph();
            paragraph.Format.Alignment = alignment;
            paragraph.AddFormattedText( text, font );
        }
    }
}
