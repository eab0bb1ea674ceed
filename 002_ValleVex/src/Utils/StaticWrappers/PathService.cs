/*
 * Forwards path handling to System.IO.Path behind IPathService, with no extra logic.
 */
using System.IO;

namespace ValleVex.Utils.StaticWrappers
{
    public class PathService : IPathService
    {
        public string GetDirectoryPath(string path)
        {
            // Works with file path
            return Path.GetDirectoryName(path);
        }

        public string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public string Combine(params string[] paths)
        {
            // If a later segment is rooted, the segments before it are dropped from the result.
            return Path.Combine(paths);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }
    }
}
