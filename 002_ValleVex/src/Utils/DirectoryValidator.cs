/*
 * Tells whether a directory exists at the path by calling Directory.Exists.
 */
using System.IO;

namespace ValleVex.Utils
{
    public class DirectoryValidator : IDirectoryValidator
    {
        public bool DirectoryExists(string directory)
        {
            return Directory.Exists(directory);
        }
    }
}
