/*
 * Turns CSV text into a flat token list with a character-by-character state machine. Each
 * character goes to the current state, which may add to the field text or emit a value or
 * row-separator token, then returns the next state. States are shared singletons without fields;
 * all mutable data lives in one LexerState per Parse call. After the last character, the final
 * state's ParseEof emits the pending value or throws. Errors carry the zero-based row and column
 * of the offending character.
 */
using System.Collections.Generic;

namespace ValleVex.Csv
{
    public class CsvLexer : ICsvLexer
    {
        public const char Quote = '"';
        public const char Comma = ',';
        public const char CarriageReturn = '\r';
        public const char LineFeed = '\n';

        public IList<Token> Parse(string input)
        {
            // Comma is the default separator.
            return Parse(input, Comma);
        }

        public IList<Token> Parse(string input, char separator)
        {
            var parserState = State.New;
            var lexerState = new LexerState();
            foreach (var character in input)
            {
                parserState = parserState.Parse(character, separator, lexerState);
            }
            // Moves the column one past the last character, so end-of-input errors point just
            // beyond it.
            lexerState.CurrentColumn++;
            parserState.ParseEof(lexerState);
            // At least one value is always emitted. Empty input yields one empty value, and text
            // ending in LF yields a separator then an empty value, which CsvParser drops.
            return lexerState.Tokens;
        }

        public class LexerState
        {
            public LexerState()
            {
                Tokens = new List<Token>();
                CurrentValue = "";
                CurrentRow = 0;
                // Starts at -1 because Parse increments before each character, which makes the
                // first character column 0.
                CurrentColumn = -1;
            }

            public List<Token> Tokens { get; }
            public string CurrentValue { get; set; }
            public int CurrentRow { get; set; }
            public int CurrentColumn { get; set; }
        }

        private abstract class State
        {
            public static readonly State New = new NewState();
            private static readonly State Unquoted = new UnquotedState();
            private static readonly State Quoted = new QuotedState();
            private static readonly State Escaped = new EscapedState();
            private static readonly State NewLine = new NewLineState();

            public virtual State Parse(char input, char separator, LexerState lexerState)
            {
                lexerState.CurrentColumn++;
                // The quote is tested first, so a quote given as separator still acts as a quote.
                // The separator arm precedes the line-ending arms, so a CR or LF separator splits
                // fields instead of rows.
                return input switch
                {
                    Quote => ParseQuote(lexerState),
                    var _ when input == separator => ParseSeparator(lexerState, input),
                    CarriageReturn => ParseCarriageReturn(lexerState),
                    LineFeed => ParseLineFeed(lexerState),
                    _ => ParseOther(input, lexerState)
                };
            }

            protected abstract State ParseQuote(LexerState lexerState);

            protected abstract State ParseSeparator(LexerState lexerState, char separator);
            protected abstract State ParseCarriageReturn(LexerState lexerState);
            protected abstract State ParseLineFeed(LexerState lexerState);
            protected abstract State ParseOther(char input, LexerState lexerState);

            public abstract void ParseEof(LexerState lexerState);

            /// <summary>
            /// Emits the field text and clears it for the next field.
            /// </summary>
            private static void PushValue(LexerState lexerState)
            {
                lexerState.Tokens.Add(Token.Value(lexerState.CurrentValue));
                lexerState.CurrentValue = "";
            }

            /// <summary>
            /// Emits a row boundary and moves the position to the start of the next row.
            /// </summary>
            private void PushObjectSeparator(LexerState lexerState)
            {
                lexerState.Tokens.Add(Token.ObjectSeparator);
                lexerState.CurrentRow++;
                lexerState.CurrentColumn = -1;
            }

            /// <summary>
            /// Start of a field. Only here does a quote open a quoted field, and a separator right
            /// away gives an empty value.
            /// </summary>
            private class NewState : State
            {
                protected override State ParseQuote(LexerState lexerState)
                {
                    return Quoted;
                }

                protected override State ParseSeparator(LexerState lexerState, char separator)
                {
                    PushValue(lexerState);
                    return New;
                }

                /// <summary>
                /// A CR waits in NewLine for its LF; the value is pushed only when the LF arrives.
                /// </summary>
                protected override State ParseCarriageReturn(LexerState lexerState)
                {
                    return NewLine;
                }

                protected override State ParseLineFeed(LexerState lexerState)
                {
                    PushValue(lexerState);
                    PushObjectSeparator(lexerState);
                    return New;
                }

                protected override State ParseOther(char input, LexerState lexerState)
                {
                    lexerState.CurrentValue += input;
                    return Unquoted;
                }

                public override void ParseEof(LexerState lexerState)
                {
                    PushValue(lexerState);
                }
            }

            /// <summary>
            /// Inside a plain field a quote is an error, because quotes may only open a field.
            /// </summary>
            private class UnquotedState : State
            {
                protected override State ParseQuote(LexerState lexerState)
                {
                    throw new InvalidCharacterException(Quote, lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                protected override State ParseSeparator(LexerState lexerState, char separator)
                {
                    PushValue(lexerState);
                    return New;
                }

                protected override State ParseCarriageReturn(LexerState lexerState)
                {
                    return NewLine;
                }

                protected override State ParseLineFeed(LexerState lexerState)
                {
                    PushValue(lexerState);
                    PushObjectSeparator(lexerState);
                    return New;
                }

                protected override State ParseOther(char input, LexerState lexerState)
                {
                    lexerState.CurrentValue += input;
                    return Unquoted;
                }

                public override void ParseEof(LexerState lexerState)
                {
                    PushValue(lexerState);
                }
            }

            /// <summary>
            /// Inside quotes, separators are kept as text. A line break or end of input means the
            /// closing quote is missing, so quoted fields cannot span lines.
            /// </summary>
            private class QuotedState : State
            {
                protected override State ParseQuote(LexerState lexerState)
                {
                    return Escaped;
                }

                protected override State ParseSeparator(LexerState lexerState, char separator)
                {
                    lexerState.CurrentValue += separator;
                    return Quoted;
                }

                protected override State ParseCarriageReturn(LexerState lexerState)
                {
                    throw new MissingEndQuoteException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                protected override State ParseLineFeed(LexerState lexerState)
                {
                    throw new MissingEndQuoteException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                protected override State ParseOther(char input, LexerState lexerState)
                {
                    lexerState.CurrentValue += input;
                    return Quoted;
                }

                public override void ParseEof(LexerState lexerState)
                {
                    throw new MissingEndQuoteException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }
            }

            /// <summary>
            /// A quote was just seen inside a quoted field. A second quote adds one literal quote
            /// and continues, so "a""b" yields a"b. A separator, line break or end of input closes
            /// the field, and anything else is an error.
            /// </summary>
            private class EscapedState : State
            {
                protected override State ParseQuote(LexerState lexerState)
                {
                    lexerState.CurrentValue += Quote;
                    return Quoted;
                }

                protected override State ParseSeparator(LexerState lexerState, char separator)
                {
                    PushValue(lexerState);
                    return New;
                }

                protected override State ParseCarriageReturn(LexerState lexerState)
                {
                    return NewLine;
                }

                protected override State ParseLineFeed(LexerState lexerState)
                {
                    PushValue(lexerState);
                    PushObjectSeparator(lexerState);
                    return New;
                }

                protected override State ParseOther(char input, LexerState lexerState)
                {
                    throw new InvalidCharacterException(input, lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                public override void ParseEof(LexerState lexerState)
                {
                    PushValue(lexerState);
                }
            }

            /// <summary>
            /// After a CR only LF is accepted. Rows therefore end in LF or CRLF, and a bare CR
            /// throws, even at end of input.
            /// </summary>
            private class NewLineState : State
            {
                protected override State ParseQuote(LexerState lexerState)
                {
                    throw new InvalidLineEndingException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                protected override State ParseSeparator(LexerState lexerState, char separator)
                {
                    throw new InvalidLineEndingException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                protected override State ParseCarriageReturn(LexerState lexerState)
                {
                    throw new InvalidLineEndingException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                protected override State ParseLineFeed(LexerState lexerState)
                {
                    PushValue(lexerState);
                    PushObjectSeparator(lexerState);
                    return New;
                }

                protected override State ParseOther(char input, LexerState lexerState)
                {
                    throw new InvalidLineEndingException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }

                public override void ParseEof(LexerState lexerState)
                {
                    throw new InvalidLineEndingException(lexerState.CurrentRow, lexerState.CurrentColumn);
                }
            }
        }
    }
}
