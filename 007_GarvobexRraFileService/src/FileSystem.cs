/*
 * Wraps System.IO's static File and Directory calls in the IFileSystem interface, so the file
 * service can be given another implementation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Garvobex.RraFileService
{
    public class FileSystem : IFileSystem
    {
        public DateTime GetLastWriteTime(string path) => File.GetLastWriteTime(path);

        public byte[] ReadAllBytes(string filePath) => File.ReadAllBytes(filePath);

        public IEnumerable<string> GetFilesInFolderRecursively(string folder, IEnumerable<string> fileExtensions)
        {
            var extensionsLowercase = fileExtensions.Select(x => x.ToLower());
            // Searches all subfolders and compares each extension without its dot and in lower
            // case, so a listed "Log" matches "a.LOG"; the lowercased list is re-enumerated for
            // every file.
            return Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories).Where(x => extensionsLowercase.Contains(Path.GetExtension(x).TrimStart('.')?.ToLower()));
        }

        public bool DirectoryExists(string directory) => Directory.Exists(directory);
    }
}
