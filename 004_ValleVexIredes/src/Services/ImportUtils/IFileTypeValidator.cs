/*
 * Contract for recognising, validating and parsing one file type, keyed by its extension.
 */
using System.IO;

namespace ValleVex.Iredes.Services.ImportUtils
{
    public interface IFileTypeValidator<T>
    {
        bool FileIsOfCorrectType(string path);
        FileValidationResult<T> ValidateFile(string filePath);
        string FileExtension { get; set; }
        ParseResult<T> Parse(string path, Stream stream);
    }

    /// <summary>
    /// Codes are 100 apart, so a higher value means a more severe result.
    /// </summary>
    public enum FileValidationStatus
    {
        Success = 0,
        Warning = 0 + 100,
        Error = 0 + 200,
    }
}
