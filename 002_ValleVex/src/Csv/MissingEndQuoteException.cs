namespace ValleVex.Csv
{
    /// <summary>
    /// Thrown when a quoted field meets a line break or the end of input before its closing quote.
    /// </summary>
    public class MissingEndQuoteException : CsvLexerExceptionBase
    {
        public MissingEndQuoteException(int row, int column) : base(row, column)
        {
        }
    }
}
