/*
 * Tokens the lexer emits: value tokens carrying one field's text, and one shared row-separator
 * instance that the parser recognizes by reference.
 */
namespace ValleVex.Csv
{
    public abstract class Token
    {
        public static readonly Token ObjectSeparator = ObjectSeparatorToken.Instance;

        public static Token Value(string value)
        {
            return new ValueToken(value);
        }
    }

    public class ValueToken : Token
    {
        public ValueToken(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }

    public class ObjectSeparatorToken : Token
    {
        /// <summary>
        /// Private so that Instance stays the only separator object.
        /// </summary>
        private ObjectSeparatorToken()
        {
        }

        public static ObjectSeparatorToken Instance = new ObjectSeparatorToken();
    }
}
