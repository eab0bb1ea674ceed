/*
 * Pairs a TempFilePath with an IFileGateway.
 */
namespace ValleVex.Io.TempFile
{
    public interface ITempFileContext
    {
        string TempFilePath { get; }
        IFileGateway FileGateway { get; }
    }
}
