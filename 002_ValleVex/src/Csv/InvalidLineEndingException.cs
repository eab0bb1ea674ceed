namespace ValleVex.Csv
{
    /// <summary>
    /// Thrown for a carriage return that is not followed by a line feed.
    /// </summary>
    public class InvalidLineEndingException : CsvLexerExceptionBase
    {
        public InvalidLineEndingException(int row, int column) : base(row, column)
        {
        }
    }
}
