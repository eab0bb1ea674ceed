/*
 * Declares TryStart, which takes a path and returns a bool outcome.
 */
namespace ValleVex.Io
{
    public interface IProcessGateway
    {
        bool TryStart(string path);
    }
}
