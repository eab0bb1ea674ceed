// Stand-in for Microsoft Word driven through COM (Microsoft.Office.Interop.Word), which cannot be had here:
// it keeps the paragraphs, tables with their cells, pictures and breaks the code writes, and SaveAs writes
// them to the named file as plain text. It reads no template content and runs no macros.
using System.Globalization;
using System.Text;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public enum WdColor { wdColorAutomatic = -16777216, wdColorBlack = 0 }
    public enum WdOrientation { wdOrientPortrait = 0, wdOrientLandscape = 1 }
    public enum WdParagraphAlignment { wdAlignParagraphLeft = 0, wdAlignParagraphCenter = 1, wdAlignParagraphRight = 2 }
    public enum WdBreakType { wdSectionBreakNextPage = 2, wdLineBreak = 6, wdPageBreak = 7 }
    public enum WdCollapseDirection { wdCollapseEnd = 0, wdCollapseStart = 1 }
    public enum WdTabAlignment { wdAlignTabLeft = 0 }
    public enum WdTabLeader { wdTabLeaderSpaces = 0 }
    public enum WdViewType { wdPrintView = 3 }
    public enum WdLineStyle { wdLineStyleNone = 0, wdLineStyleSingle = 1 }
    public enum WdLineWidth { wdLineWidth050pt = 4 }
    public enum WdPreferredWidthType { wdPreferredWidthPercent = 2, wdPreferredWidthPoints = 3 }
    public enum WdBorderType { wdBorderTop = -1, wdBorderLeft = -2, wdBorderBottom = -3, wdBorderRight = -4, wdBorderHorizontal = -5, wdBorderVertical = -6 }
    public enum WdTableFieldSeparator { wdSeparateByTabs = 1 }
    public enum WdTableFormat { wdTableFormatProfessional = 17 }
    public enum WdAutoFitBehavior { wdAutoFitContent = 1, wdAutoFitWindow = 2 }
    public enum WdSaveFormat { wdFormatDocument = 0 }
    public enum WdUnits { wdCharacter = 1 }
    public enum WdMovementType { wdExtend = 1 }

    public class _Application
    {
        public _Application()
        {
            Documents = new Documents(this);
            Selection = new Selection();
        }

        public Documents Documents { get; }
        public Selection Selection { get; }
        public bool Visible { get; set; }
        public Window ActiveWindow { get; } = new Window();

        public void Activate()
        {
        }

        /// <summary>
        /// The arguments are ignored and nothing happens, while Word would close its documents and
        /// end.
        /// </summary>
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument)
        {
        }

        public object Run(string macroName, ref object a1, ref object a2, ref object a3, ref object a4, ref object a5,
                          ref object a6, ref object a7, ref object a8, ref object a9, ref object a10, ref object a11,
                          ref object a12, ref object a13, ref object a14, ref object a15, ref object a16,
                          ref object a17, ref object a18, ref object a19, ref object a20, ref object a21,
                          ref object a22, ref object a23, ref object a24, ref object a25, ref object a26,
                          ref object a27, ref object a28, ref object a29, ref object a30)
        {
            // Word would run the template's named macro with these arguments; here every call
            // throws.
            throw new NotSupportedException("The Word stand-in runs no template macros: " + macroName);
        }
    }

    public class Application : _Application
    {
    }

    public class Window
    {
        public View View { get; } = new View();
    }

    public class View
    {
        public WdViewType Type { get; set; }
    }

    public class Documents
    {
        private readonly _Application _application;

        internal Documents(_Application application)
        {
            _application = application;
        }

        /// <summary>
        /// Like Word, a template path that does not exist fails; the new document starts empty.
        /// </summary>
        public Document Add(ref object template, ref object newTemplate, ref object documentType, ref object visible)
        {
            if (template is string path && !File.Exists(path))
            {
                throw new FileNotFoundException("Word template not found", path);
            }
            var document = new Document(_application, template as string);
            document.Activate();
            return document;
        }
    }

    public class Document
    {
        internal readonly List<object> Blocks = new List<object>();
        private readonly string _template;

        internal Document(_Application application, string template)
        {
            Application = application;
            _template = template;
            Sections = new Sections();
            Paragraphs = new Paragraphs(this);
            Tables = new Tables(this);
        }

        public _Application Application { get; }
        public Sections Sections { get; }
        public Paragraphs Paragraphs { get; }
        public Tables Tables { get; }
        public Bookmarks Bookmarks { get; } = new Bookmarks();
        public object CustomDocumentProperties { get; } = new DocumentProperties();
        public object BuiltInDocumentProperties { get; } = new DocumentProperties();
        /// <summary>
        /// Only one range, over the whole main text, is returned. Word also lists stories such as
        /// headers and footers when the document has them.
        /// </summary>
        public IEnumerable<Range> StoryRanges => new[] { new Range(this, 0, Blocks.Count) };

        /// <summary>
        /// Makes this the document the selection works in, with the insertion point at its start.
        /// </summary>
        public void Activate()
        {
            if (Application.Selection.Document != this)
            {
                new Range(this, 0, 0).Select();
            }
        }

        public void Select()
        {
            new Range(this, 0, Blocks.Count).Select();
        }

        internal void Insert(int index, object block)
        {
            Blocks.Insert(index, block);
        }

        /// <summary>
        /// Writes the properties, then the blocks in order: paragraphs as lines, tables as rows of
        /// cells padded to their alignment, pictures and breaks as bracketed notes.
        /// </summary>
        public void SaveAs(ref object fileName, ref object fileFormat, ref object lockComments, ref object password,
                           ref object addToRecentFiles, ref object writePassword, ref object readOnlyRecommended,
                           ref object embedTrueTypeFonts, ref object saveNativePictureFormat, ref object saveFormsData,
                           ref object saveAsAoceLetter, ref object encoding, ref object insertLineBreaks,
                           ref object allowSubstitutions, ref object lineEnding, ref object addBiDiMarks)
        {
            // fileFormat and every other save option are ignored, so no Word document is written,
            // only text.
            var text = new StringBuilder();
            text.AppendLine("Word document (stand-in), template: " + Path.GetFileName(_template));
            ((DocumentProperties)BuiltInDocumentProperties).Write(text);
            ((DocumentProperties)CustomDocumentProperties).Write(text);
            text.AppendLine("== Section 1 (" + Sections[1].PageSetup + ") ==");
            foreach (var block in Blocks)
            {
                switch (block)
                {
                    case Paragraph paragraph:
                        paragraph.Write(text);
                        break;
                    case Table table:
                        table.Write(text);
                        break;
                    case InlineShape shape:
                        text.AppendLine(shape.ToString());
                        break;
                    case Section section:
                        text.AppendLine("== Section " + Sections.IndexOf(section) + " (" + section.PageSetup + ") ==");
                        break;
                    case WdBreakType breakType:
                        text.AppendLine(breakType == WdBreakType.wdPageBreak ? "-- page break --" : "");
                        break;
                }
            }
            File.WriteAllText((string)fileName, text.ToString());
        }
    }

    /// <summary>
    /// A property collection set through its Item indexer, as Word's late-bound collections are.
    /// </summary>
    public class DocumentProperties
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public object this[string name]
        {
            // Word's Item returns a DocumentProperty object that holds the value; here the value
            // itself is stored. No built-in property exists until it is set, so reading an unset
            // name throws KeyNotFoundException.
            get => _values[name];
            set => _values[name] = value;
        }

        internal void Write(StringBuilder text)
        {
            foreach (var pair in _values)
            {
                text.AppendLine(pair.Key + ": " + pair.Value);
            }
        }
    }

    public class Bookmarks
    {
        private readonly Dictionary<string, Bookmark> _bookmarks = new Dictionary<string, Bookmark>();

        /// <summary>
        /// Bookmarks come from the template, which the stand-in does not read, so a name that was
        /// never added fails as it does in Word.
        /// </summary>
        public Bookmark get_Item(ref object index)
        {
            if (!_bookmarks.TryGetValue((string)index, out var bookmark))
            {
                throw new KeyNotFoundException("The requested bookmark does not exist: " + index);
            }
            return bookmark;
        }
    }

    public class Bookmark
    {
        public Range Range { get; internal set; }
    }

    public class Sections
    {
        private readonly List<Section> _sections = new List<Section>();

        internal Sections()
        {
            _sections.Add(new Section());
        }

        public Section this[int index] => _sections[index - 1];
        public Section Last => _sections[_sections.Count - 1];

        internal int IndexOf(Section section) => _sections.IndexOf(section) + 1;

        internal void Add(Section section) => _sections.Add(section);
    }

    /// <summary>
    /// A section after the first stands in the blocks where its section break was inserted.
    /// </summary>
    public class Section
    {
        public PageSetup PageSetup { get; } = new PageSetup();
    }

    public class PageSetup
    {
        public WdOrientation Orientation { get; set; }

        public override string ToString() => Orientation == WdOrientation.wdOrientLandscape ? "landscape" : "portrait";
    }

    public class Paragraphs
    {
        private readonly Document _document;

        internal Paragraphs(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// Only paragraphs that are blocks of the main text are counted. Paragraphs inside table
        /// cells, which Word's Paragraphs includes, are left out.
        /// </summary>
        private List<Paragraph> Items => _document.Blocks.OfType<Paragraph>().ToList();

        public int Count => Items.Count;
        public Paragraph this[int index] => Items[index - 1];
        public Paragraph Last => Items.Last();

        public Paragraph Add(object range) => Add(ref range);

        /// <summary>
        /// The new empty paragraph goes before the given range, or at the end of the document.
        /// </summary>
        public Paragraph Add(ref object range)
        {
            var paragraph = new Paragraph(_document, "", WdParagraphAlignment.wdAlignParagraphLeft);
            _document.Insert(range is Range r ? r.Start : _document.Blocks.Count, paragraph);
            return paragraph;
        }
    }

    public class Paragraph
    {
        private readonly Document _document;

        internal Paragraph(Document document, string text, WdParagraphAlignment alignment)
        {
            _document = document;
            Text = text;
            Alignment = alignment;
        }

        internal string Text { get; set; }
        internal WdParagraphAlignment Alignment { get; set; }

        public Range Range
        {
            get
            {
                var index = _document.Blocks.IndexOf(this);
                return new Range(_document, index, index + 1);
            }
        }

        internal void Write(StringBuilder text)
        {
            foreach (var line in Text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                text.AppendLine(Align(line, 80, Alignment).TrimEnd());
            }
        }

        internal static string Align(string text, int width, WdParagraphAlignment alignment)
        {
            switch (alignment)
            {
                case WdParagraphAlignment.wdAlignParagraphRight:
                    return text.PadLeft(width);
                case WdParagraphAlignment.wdAlignParagraphCenter:
                    return text.PadLeft((width + text.Length) / 2).PadRight(width);
                default:
                    return text.PadRight(width);
            }
        }
    }

    /// <summary>
    /// A stretch of the main text (blocks Start to End) or one table cell.
    /// </summary>
    public class Range
    {
        private readonly Shading _shading = new Shading();

        internal Range(Document document, int start, int end)
        {
            Document = document;
            Start = start;
            End = end;
        }

        internal Range(Cell cell)
        {
            Cell = cell;
        }

        internal Document Document { get; }
        internal int Start { get; }
        internal int End { get; }
        internal Cell Cell { get; }

        public Shading Shading => Cell != null ? Cell.Shading : _shading;
        public InlineShapes InlineShapes => new InlineShapes(this);

        /// <summary>
        /// There is only a setter, and setting it moves the application's selection to this range,
        /// which Word's Range.Text leaves where it is.
        /// </summary>
        public string Text
        {
            set
            {
                Select();
                Selection.Text = value;
            }
        }

        private Selection Selection => (Cell != null ? Cell.Table.Document : Document).Application.Selection;

        public void Select()
        {
            Selection.Select(this);
        }
    }

    /// <summary>
    /// The insertion point: either blocks Start to End of the main text (equal when collapsed), or
    /// a list of table cells.
    /// </summary>
    public class Selection
    {
        private readonly Shading _shading = new Shading();
        private int _start;
        private int _end;
        private List<Cell> _cells = new List<Cell>();

        internal Selection()
        {
            ParagraphFormat = new ParagraphFormat(this);
        }

        internal Document Document { get; set; }

        public Font Font { get; set; } = new Font();
        public ParagraphFormat ParagraphFormat { get; }
        public Fields Fields { get; } = new Fields();
        /// <summary>
        /// Only the first selected cell's shading is used, so shading set on a selection of several
        /// cells reaches one cell; Word shades the whole selection.
        /// </summary>
        public Shading Shading => _cells.Count > 0 ? _cells[0].Shading : _shading;
        public Cells Cells => new Cells(_cells);
        public Range Range => _cells.Count > 0 ? _cells[0].Range : new Range(Document, _start, _end);
        public InlineShapes InlineShapes => new InlineShapes(Range);

        public PageSetup PageSetup
        {
            get
            {
                var index = _cells.Count > 0 ? Document.Blocks.IndexOf(_cells[0].Table) : _start;
                var section = Document.Blocks.Take(index).OfType<Section>().LastOrDefault();
                return (section ?? Document.Sections[1]).PageSetup;
            }
        }

        /// <summary>
        /// Setting text fills the selected cell, or replaces the selected blocks by one paragraph
        /// holding the text, which stays selected.
        /// </summary>
        public string Text
        {
            // The paragraph texts are joined with nothing between them, whereas Word's text has a
            // paragraph mark after each one.
            get => _cells.Count > 0 ? _cells[0].Text : string.Concat(Selected.OfType<Paragraph>().Select(x => x.Text));
            set
            {
                if (_cells.Count > 0)
                {
                    _cells[0].Text = value;
                    return;
                }
                ReplaceSelectionBy(new Paragraph(Document, value, ParagraphFormat.Alignment));
            }
        }

        private IEnumerable<object> Selected => Document.Blocks.Skip(_start).Take(_end - _start);

        internal void Select(Range range)
        {
            Document = range.Document ?? range.Cell.Table.Document;
            _cells = range.Cell != null ? new List<Cell> { range.Cell } : new List<Cell>();
            _start = range.Start;
            _end = range.End;
        }

        internal void Select(IEnumerable<Cell> cells)
        {
            _cells = cells.ToList();
        }

        private void ReplaceSelectionBy(object block)
        {
            Document.Blocks.RemoveRange(_start, _end - _start);
            Document.Insert(_start, block);
            _end = _start + 1;
        }

        private void SetPoint(int index)
        {
            _cells = new List<Cell>();
            _start = _end = index;
        }

        private void SetPointAfterTable()
        {
            SetPoint(Document.Blocks.IndexOf(_cells[0].Table) + 1);
        }

        public void InsertParagraph()
        {
            // Inside a table this does nothing, while Word would insert a paragraph mark in the
            // cell.
            if (_cells.Count == 0)
            {
                ReplaceSelectionBy(new Paragraph(Document, "", ParagraphFormat.Alignment));
            }
        }

        /// <summary>
        /// The text is added at the end of the selection, which then takes it in.
        /// </summary>
        public void InsertAfter(string text)
        {
            if (_cells.Count > 0)
            {
                _cells[_cells.Count - 1].Text += text;
                return;
            }
            // The text becomes a paragraph of its own, written on a new line, whereas Word adds it
            // to the end of the selected text.
            Document.Insert(_end, new Paragraph(Document, text, ParagraphFormat.Alignment));
            _end++;
        }

        public void Collapse(ref object direction)
        {
            if (_cells.Count > 0)
            {
                return;
            }
            SetPoint((WdCollapseDirection)direction == WdCollapseDirection.wdCollapseStart ? _start : _end);
        }

        /// <summary>
        /// A section break starts a new section with the orientation of the current one.
        /// </summary>
        public void InsertBreak(ref object type)
        {
            var breakType = (WdBreakType)type;
            if (_cells.Count > 0)
            {
                SetPointAfterTable();
            }
            // A line break becomes a block of its own, written as an empty line, while Word breaks
            // the line inside the paragraph.
            object block = breakType;
            if (breakType == WdBreakType.wdSectionBreakNextPage)
            {
                var section = new Section();
                section.PageSetup.Orientation = PageSetup.Orientation;
                Document.Sections.Add(section);
                block = section;
            }
            SetPoint(_end);
            Document.Insert(_start, block);
            SetPoint(_start + 1);
        }

        /// <summary>
        /// Moves one line down: from a cell to the one below it, from the last row to the text
        /// after the table.
        /// </summary>
        public void MoveDown(ref object unit, ref object count, ref object extend)
        {
            if (_cells.Count == 0)
            {
                SetPoint(Math.Min(_end + 1, Document.Blocks.Count));
                return;
            }
            var cell = _cells[_cells.Count - 1];
            if (cell.Row.Index == cell.Table.Rows.Count)
            {
                SetPointAfterTable();
                return;
            }
            var below = cell.Table.Rows[cell.Row.Index + 1].Items;
            _cells = new List<Cell> { below[Math.Min(cell.Row.Items.IndexOf(cell), below.Count - 1)] };
        }

        /// <summary>
        /// In a table each step goes one cell to the right; wdExtend takes the cells passed into
        /// the selection.
        /// </summary>
        public void MoveRight(ref object unit, ref object count, ref object extend)
        {
            var steps = count is int n ? n : 1;
            // unit is ignored. Outside tables each step passes a whole block, not one character as
            // wdCharacter does in Word, and extend has no effect there.
            if (_cells.Count == 0)
            {
                SetPoint(Math.Min(_end + steps, Document.Blocks.Count));
                return;
            }
            var last = _cells[_cells.Count - 1];
            var rowCells = last.Row.Items;
            var next = rowCells.Skip(rowCells.IndexOf(last) + 1).Take(steps).ToList();
            if (extend is WdMovementType movement && movement == WdMovementType.wdExtend)
            {
                _cells.AddRange(next);
            }
            else if (next.Count > 0)
            {
                _cells = new List<Cell> { next.Last() };
            }
            else
            {
                SetPointAfterTable();
            }
        }

        /// <summary>
        /// Splits the selected text into rows at line ends and into cells at tabs; the new table
        /// replaces the text and is selected.
        /// </summary>
        public Table ConvertToTable(ref object separator, ref object numRows, ref object numColumns,
                                    ref object initialColumnWidth, ref object format, ref object applyBorders,
                                    ref object applyShading, ref object applyFont, ref object applyColor,
                                    ref object applyHeadingRows, ref object applyLastRow, ref object applyFirstColumn,
                                    ref object applyLastColumn, ref object autoFit, ref object autoFitBehavior,
                                    ref object defaultTableBehavior)
        {
            var text = string.Join("\n", Selected.OfType<Paragraph>().Select(x => x.Text));
            var lines = text.Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n').Split('\n')
                .Select(x => x.Split('\t')).ToList();
            if (_end == _start || lines.Count == 0)
            {
                throw new InvalidOperationException("No text is selected to convert to a table");
            }
            // numRows, numColumns, format and the autofit and apply options are ignored. The size
            // comes from the text alone and no table format is applied, unlike Word.
            var table = new Table(Document, lines.Count, lines.Max(x => x.Length));
            for (var row = 0; row < lines.Count; row++)
            {
                for (var column = 0; column < lines[row].Length; column++)
                {
                    table.Cell(row + 1, column + 1).Text = lines[row][column];
                }
            }
            ReplaceSelectionBy(table);
            _cells = table.Rows.List.SelectMany(x => x.Items).ToList();
            return table;
        }

        internal bool ApplyAlignment(WdParagraphAlignment alignment)
        {
            _cells.ForEach(x => x.Alignment = alignment);
            return _cells.Count > 0;
        }
    }

    public class Font
    {
        /// <summary>
        /// Font settings are stored but never applied to text or written by SaveAs, while in Word
        /// they format the selection.
        /// </summary>
        public int Bold { get; set; }
        public int Italic { get; set; }
        public int Superscript { get; set; }
        public string Name { get; set; }
        public float Size { get; set; }
        public WdColor Color { get; set; }
    }

    public class FontClass : Font
    {
    }

    /// <summary>
    /// An alignment set while cells are selected goes to those cells only; new paragraphs take the
    /// alignment last set outside tables.
    /// </summary>
    public class ParagraphFormat
    {
        private readonly Selection _selection;
        private WdParagraphAlignment _alignment;

        internal ParagraphFormat(Selection selection)
        {
            _selection = selection;
        }

        public WdParagraphAlignment Alignment
        {
            get => _alignment;
            set
            {
                if (!_selection.ApplyAlignment(value))
                {
                    _alignment = value;
                }
            }
        }

        public float SpaceBefore { get; set; }
        public float SpaceAfter { get; set; }
        public TabStops TabStops { get; } = new TabStops();
    }

    public class TabStops
    {
        private readonly List<float> _positions = new List<float>();

        public object Add(float position, ref object alignment, ref object leader)
        {
            // Word returns a TabStop object; here the position itself comes back, and alignment
            // and leader are ignored.
            _positions.Add(position);
            return position;
        }

        public void ClearAll()
        {
            _positions.Clear();
        }
    }

    public class Fields
    {
        /// <summary>
        /// The stand-in documents hold no fields, so there is nothing to update; 0 means no error.
        /// </summary>
        public int Update() => 0;
    }

    public class Shading
    {
        public WdColor BackgroundPatternColor { get; set; } = WdColor.wdColorAutomatic;
        public WdColor ForegroundPatternColor { get; set; } = WdColor.wdColorAutomatic;

        internal string Describe()
        {
            if (BackgroundPatternColor == WdColor.wdColorAutomatic)
            {
                return null;
            }
            // WdColor holds 0x00BBGGRR.
            var bgr = (int)BackgroundPatternColor;
            return $"#{bgr & 0xFF:X2}{(bgr >> 8) & 0xFF:X2}{(bgr >> 16) & 0xFF:X2}";
        }
    }

    public class InlineShapes
    {
        private readonly Range _range;

        internal InlineShapes(Range range)
        {
            _range = range;
        }

        /// <summary>
        /// The picture's size in points is read from the file at 96 pixels per inch; the
        /// selection moves behind it.
        /// </summary>
        public InlineShape AddPicture(string fileName, ref object linkToFile, ref object saveWithDocument, ref object range)
        {
            // linkToFile, saveWithDocument and the range argument are ignored. The picture always
            // goes after the range this collection came from.
            var info = SixLabors.ImageSharp.Image.Identify(fileName)
                       ?? throw new InvalidDataException("Not a picture file: " + fileName);
            return Add(new InlineShape("picture " + Path.GetFileName(fileName), info.Width * 0.75f, info.Height * 0.75f));
        }

        public InlineShape AddHorizontalLineStandard(object range)
        {
            return Add(new InlineShape("horizontal line", 0, 0));
        }

        private InlineShape Add(InlineShape shape)
        {
            var document = _range.Document ?? _range.Cell.Table.Document;
            // A range inside a cell puts the shape after the whole table, where Word would place
            // it in the cell.
            var index = _range.Cell != null ? document.Blocks.IndexOf(_range.Cell.Table) + 1 : _range.End;
            document.Insert(index, shape);
            new Range(document, index + 1, index + 1).Select();
            return shape;
        }
    }

    public class InlineShape
    {
        private readonly string _description;

        internal InlineShape(string description, float width, float height)
        {
            _description = description;
            Width = width;
            Height = height;
        }

        public MsoTriState LockAspectRatio { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "[{0}, {1:0} x {2:0} pt]", _description, Width, Height);
    }

    public class Tables
    {
        private readonly Document _document;

        internal Tables(Document document)
        {
            _document = document;
        }

        /// <summary>
        /// The index is 1-based and counts tables in document order.
        /// </summary>
        public Table this[int index] => _document.Blocks.OfType<Table>().ElementAt(index - 1);

        public Table Add(Range range, int numRows, int numColumns, ref object defaultTableBehavior, ref object autoFitBehavior)
        {
            return Add(range, numRows, numColumns, defaultTableBehavior, autoFitBehavior);
        }

        /// <summary>
        /// The table goes in at the range, and the selection moves into its first cell.
        /// </summary>
        public Table Add(Range range, int numRows, int numColumns, object defaultTableBehavior, object autoFitBehavior)
        {
            var table = new Table(_document, numRows, numColumns);
            // A range in a cell puts the table after the table that holds the cell, where Word
            // would nest it in the cell. A range that is not collapsed is not replaced, as it
            // would be in Word, and both behavior arguments are ignored.
            _document.Insert(range.Cell != null ? _document.Blocks.IndexOf(range.Cell.Table) + 1 : range.Start, table);
            table.Cell(1, 1).Select();
            return table;
        }
    }

    public class Table
    {
        internal Table(Document document, int numRows, int numColumns)
        {
            Document = document;
            Rows = new Rows(this);
            for (var i = 0; i < numRows; i++)
            {
                Rows.Add(numColumns);
            }
            Columns = new Columns(this, numColumns);
        }

        internal Document Document { get; }

        public Rows Rows { get; }
        public Columns Columns { get; }
        public Borders Borders { get; } = new Borders();
        public WdPreferredWidthType PreferredWidthType { get; set; }
        public float PreferredWidth { get; set; }

        /// <summary>
        /// Row and column are 1-based; after a merge a row has fewer cells, as in Word.
        /// </summary>
        public Cell Cell(int row, int column) => Rows[row].Items[column - 1];

        /// <summary>
        /// Each row is one line of cells padded to their column's width and alignment; a merged cell
        /// spans the columns it took in, and shaded rows and cells are noted after the line.
        /// </summary>
        internal void Write(StringBuilder text)
        {
            var widths = new int[Columns.Count];
            foreach (var cell in Rows.List.SelectMany(x => x.Items).Where(x => x.Span == 1))
            {
                widths[cell.Column - 1] = Math.Max(widths[cell.Column - 1], cell.Line.Length);
            }
            foreach (var row in Rows.List)
            {
                var cells = row.Items.Select(cell => Paragraph.Align(cell.Line,
                    widths.Skip(cell.Column - 1).Take(cell.Span).Sum() + 3 * (cell.Span - 1), cell.Alignment));
                var shading = new[] { row.Shading.Describe() }
                    .Concat(row.Items.Select(x => x.Shading.Describe() == null ? null : "cell " + x.Column + " " + x.Shading.Describe()))
                    .Where(x => x != null).ToList();
                text.AppendLine("| " + string.Join(" | ", cells) + " |" + (shading.Count > 0 ? "  (shading " + string.Join(", ", shading) + ")" : ""));
            }
        }
    }

    public class Rows
    {
        private readonly Table _table;
        internal readonly List<Row> List = new List<Row>();

        internal Rows(Table table)
        {
            _table = table;
        }

        public int Count => List.Count;
        public Row this[int index] => List[index - 1];
        public Row First => List[0];
        public Row Last => List[List.Count - 1];

        /// <summary>
        /// Appends a row with as many cells as the table has columns.
        /// </summary>
        public Row Add(ref object beforeRow)
        {
            // beforeRow is ignored and the row is always appended, while Word inserts it before
            // that row.
            return Add(_table.Columns.Count);
        }

        internal Row Add(int cellCount)
        {
            var row = new Row(_table, this);
            for (var column = 1; column <= cellCount; column++)
            {
                row.Items.Add(new Cell(_table, row, column));
            }
            List.Add(row);
            return row;
        }
    }

    public class Row
    {
        private readonly Rows _rows;

        internal Row(Table table, Rows rows)
        {
            Table = table;
            _rows = rows;
        }

        internal Table Table { get; }
        internal readonly List<Cell> Items = new List<Cell>();

        public int Index => _rows.List.IndexOf(this) + 1;
        public float Height { get; set; }
        public int HeadingFormat { get; set; }
        public Shading Shading { get; } = new Shading();
        public Cells Cells => new Cells(Items);
    }

    public class Cells : IEnumerable<Cell>
    {
        private readonly List<Cell> _cells;

        internal Cells(List<Cell> cells)
        {
            _cells = cells;
        }

        public int Count => _cells.Count;
        public Cell this[int index] => _cells[index - 1];

        /// <summary>
        /// Merges the cells from the first to the last of these into the first.
        /// </summary>
        public void Merge()
        {
            if (_cells.Count > 1)
            {
                _cells[0].Merge(_cells[_cells.Count - 1]);
            }
        }

        public IEnumerator<Cell> GetEnumerator() => _cells.ToList().GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Cell
    {
        internal Cell(Table table, Row row, int column)
        {
            Table = table;
            Row = row;
            Column = column;
            Range = new Range(this);
        }

        internal Table Table { get; }
        internal Row Row { get; }
        internal int Column { get; }
        internal int Span { get; private set; } = 1;
        internal string Text { get; set; } = "";
        internal WdParagraphAlignment Alignment { get; set; }
        internal string Line => Text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ').Trim();

        public Range Range { get; }
        public float TopPadding { get; set; }
        public float BottomPadding { get; set; }
        public Shading Shading { get; } = new Shading();

        /// <summary>
        /// Takes in the cells of this row from here to the other one; their text is kept,
        /// separated by spaces.
        /// </summary>
        public void Merge(Cell mergeTo)
        {
            var cells = Row.Items;
            // If mergeTo is in another row, IndexOf gives -1 and the count is negative, so nothing
            // is merged; Word merges the whole rectangle between the two cells. Word also keeps
            // the merged texts as separate paragraphs.
            var taken = cells.Skip(cells.IndexOf(this) + 1).Take(cells.IndexOf(mergeTo) - cells.IndexOf(this)).ToList();
            Text = string.Join(" ", new[] { Text }.Concat(taken.Select(x => x.Text)).Where(x => x.Length > 0));
            Span += taken.Sum(x => x.Span);
            cells.RemoveAll(taken.Contains);
        }

        public void Select()
        {
            Range.Select();
        }
    }

    public class Columns
    {
        private readonly Table _table;
        private readonly List<Column> _columns;

        internal Columns(Table table, int count)
        {
            _table = table;
            _columns = Enumerable.Range(1, count).Select(x => new Column(table, x)).ToList();
        }

        public int Count => _columns.Count;
        public Column this[int index] => _columns[index - 1];

        public WdPreferredWidthType PreferredWidthType
        {
            set => _columns.ForEach(x => x.PreferredWidthType = value);
        }
    }

    public class Column
    {
        private readonly Table _table;
        private readonly int _index;

        internal Column(Table table, int index)
        {
            _table = table;
            _index = index;
        }

        public WdPreferredWidthType PreferredWidthType { get; set; }
        public float PreferredWidth { get; set; }
        public float Width { get; set; }

        /// <summary>
        /// Selects the cell of this column in every row that still has one.
        /// </summary>
        public void Select()
        {
            // A column can be selected here even after cells were merged, whereas Word cannot
            // access single columns of a table with mixed cell widths.
            _table.Document.Application.Selection.Select(_table.Rows.List.SelectMany(x => x.Items).Where(x => x.Column == _index));
        }
    }

    /// <summary>
    /// Border settings are stored only, and SaveAs draws no border, unlike Word.
    /// </summary>
    public class Borders
    {
        private readonly Dictionary<WdBorderType, Border> _borders = new Dictionary<WdBorderType, Border>();

        public WdLineStyle OutsideLineStyle { get; set; }
        public WdLineStyle InsideLineStyle { get; set; }
        public WdColor OutsideColor { get; set; }
        public bool Shadow { get; set; }

        public Border this[WdBorderType type]
        {
            get
            {
                if (!_borders.TryGetValue(type, out var border))
                {
                    _borders[type] = border = new Border();
                }
                return border;
            }
        }
    }

    public class Border
    {
        public WdLineStyle LineStyle { get; set; }
        public WdColor Color { get; set; }
        public WdLineWidth LineWidth { get; set; }
    }
}
