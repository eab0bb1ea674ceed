/*
 * The immutable outcome of parsing one file: its path, status, message and, on success, the parsed
 * container. The status-only constructors leave the container at its default, while the container
 * constructor always records Success with an empty message.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    // ReSharper disable InconsistentNaming

    public class ParseResult<TContainer>
    {
        public readonly string FilePath;
        public readonly ParseStatus Status;
        public readonly string Message;
        public readonly TContainer Container;

        public ParseResult(string filePath, ParseStatus status) : this(filePath, status, string.Empty)
        {
        }

        public ParseResult(string filePath, ParseStatus status, string message)
        {
            FilePath = filePath;
            Status = status;
            Container = default(TContainer);
            Message = message;
        }

        public ParseResult(string filePath, TContainer container)
        {
            FilePath = filePath;
            Status = ParseStatus.Success;
            Message = "";
            Container = container;
        }

        /// <summary>
        /// Warnings still count as parsed, so callers may go on to read Container.
        /// </summary>
        public bool ItemIsParsed => ((Status == ParseStatus.Success) || (Status == ParseStatus.Warning));
    }
}
