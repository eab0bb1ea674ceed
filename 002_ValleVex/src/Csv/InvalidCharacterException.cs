/*
 * Thrown by the lexer for a character not allowed in its state; it records that character.
 */
namespace ValleVex.Csv
{
    public class InvalidCharacterException : CsvLexerExceptionBase
    {
        public InvalidCharacterException(char character, int row, int column) : base(row, column)
        {
            Character = character;
        }

        public char Character { get; }
    }
}
