/*
 * Sets the horizontal paragraph alignment of each column after the wrapped style has run. For
 * every document column it selects the matching Word column, translates the column's alignment,
 * and applies it through the generator right after the selection. As a result, the selection is
 * left on the last column.
 */
using System.Collections.Generic;
using ValleVex.Reporting.OfficeInterop;
using Microsoft.Office.Interop.Word;

namespace ValleVex.Reporting.WordTable.StyleDecorators
{
    public class ColumnAlignmentStyleDecorator : WordTableStyleDecorator
    {
        private readonly IWordDocumentGenerator _wordGenerator;
        
        public ColumnAlignmentStyleDecorator(IWordTableStyle tableStyle, IWordDocumentGenerator wordDocumentGenerator) : base(tableStyle)
        {
            _wordGenerator = wordDocumentGenerator;
        }

        public override void StyleTable(DocumentTable documentTable, Table wordTable)
        {
            base.StyleTable(documentTable, wordTable);
            
            for (var i = 0; i < documentTable.Columns.Count; i++)
            {
                DocumentTableColumn column = documentTable.Columns[i];
                WdParagraphAlignment wordAlign = GetWordAlignment(column.HorizontalContentAlignment);
                wordTable.Columns[i + WordTableOffset].Select();
                _wordGenerator.SetAlignment(wordAlign);
            }
        }

        /// <summary>
        /// Only Left, Right and Center are mapped; any other value makes the dictionary indexer
        /// throw KeyNotFoundException. The map is rebuilt on every call.
        /// </summary>
        private WdParagraphAlignment GetWordAlignment(HorizontalAlignment alignment)
        {
            var listDictionary = new Dictionary<HorizontalAlignment, WdParagraphAlignment>
            {
                {HorizontalAlignment.Left, WdParagraphAlignment.wdAlignParagraphLeft},
                {HorizontalAlignment.Right, WdParagraphAlignment.wdAlignParagraphRight},
                {HorizontalAlignment.Center, WdParagraphAlignment.wdAlignParagraphCenter}
            };
            return listDictionary[alignment];
        }
    }
}
