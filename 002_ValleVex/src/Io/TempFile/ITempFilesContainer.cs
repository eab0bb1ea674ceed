/*
 * Declares getting a temp file path for a given file extension.
 */
namespace ValleVex.Io.TempFile
{
    public interface ITempFilesContainer
    {
        string GetTempFilePath(string extension);
    }
}
