/*
 * Base for lexer errors, carrying the zero-based row and column where lexing failed.
 */
using System;

namespace ValleVex.Csv
{
    public abstract class CsvLexerExceptionBase : Exception
    {
        protected CsvLexerExceptionBase(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }
        public int Column { get; }
    }
}
