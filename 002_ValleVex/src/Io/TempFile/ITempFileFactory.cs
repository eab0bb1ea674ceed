/*
 * Declares Create, which returns a TempFile.
 */
namespace ValleVex.Io.TempFile
{
    public interface ITempFileFactory
    {
        TempFile Create();
    }
}
