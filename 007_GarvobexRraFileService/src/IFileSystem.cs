/*
 * Lists the few disk operations the RRA file service needs: write times, reads, recursive listing
 * filtered by extension, and directory checks.
 */
using System;
using System.Collections.Generic;

namespace Garvobex.RraFileService
{
    public interface IFileSystem
    {
        DateTime GetLastWriteTime(string path);
        byte[] ReadAllBytes(string filePath);
        IEnumerable<string> GetFilesInFolderRecursively(string folder, IEnumerable<string> fileExtensions);
        bool DirectoryExists(string directory);
    }
}
