/*
 * Collects the outcome of validating one file: the parse result, an optional schema result and
 * file details. Status and GetErrorMessage derive their answers from those two results and treat a
 * missing result as no problem.
 */
using System.Text;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public class FileValidationResult<TContainer>
    {
        public const string MessageDelimiter = "------------------------------";
        public ParseResult<TContainer> ParseResult { get; set; }
        public SchemaValidationResult SchemaValidationResult { get; set; }

        public string FileName { get; set; }
        public string ParserName { get; set; }
        public int FileSizeInBytes { get; set; }

        public virtual FileValidationStatus Status
        {
            get
            {
                // Parse errors outrank everything else; a null ParseResult is not an error.
                if (ParseResultStatusIs(ParseStatus.Error))
                    return FileValidationStatus.Error;

                // For example, a parse Success with an invalid schema result gives Warning, while
                // a null schema result counts as valid.
                if (ParseResultStatusIs(ParseStatus.Warning) || !SchemaValidationResultIsValid())
                    return FileValidationStatus.Warning;

                return FileValidationStatus.Success;
            }
        }

        private bool ParseResultStatusIs(ParseStatus status)
        {
            return ParseResult != null && ParseResult.Status == status;
        }

        private bool SchemaValidationResultIsValid()
        {
            return SchemaValidationResult == null || SchemaValidationResult.IsValid;
        }

        public virtual string GetErrorMessage()
        {
            StringBuilder sb = new StringBuilder();
            bool first = true;

            // Warnings are included too, since any status other than Success adds the parse
            // message.
            if (ParseResult != null && ParseResult.Status != ParseStatus.Success)
            {
                sb.AppendLine(ParseResult.Message);
                first = false;
            }

            if (SchemaValidationResult != null && !SchemaValidationResult.IsValid)
            {
                foreach (var message in SchemaValidationResult.ErrorMessages)
                {
                    // The delimiter goes between messages, never before the first: parse message A
                    // with schema errors B and C gives A, delimiter, B, delimiter, C, each on its
                    // own line.
                    if (!first)
                    {
                        sb.AppendLine(MessageDelimiter);
                    }

                    sb.AppendLine(message);
                    first = false;
                }
            }

            // The result is empty when there is nothing to report.
            return sb.ToString();
        }
    }
}
