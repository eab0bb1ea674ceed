/*
 * Declares a file-system gateway for reading and writing text, lines, bytes, streams and XML, for
 * querying files and folders, and for creating, copying, moving and deleting them. Many operations
 * come as a plain form and a Try form. Most Try forms report the outcome through a bool or a Maybe
 * return, while TryReadXDocument and TryEnumerateDirectories return their values directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;

namespace ValleVex.Io
{
    public interface IFileGateway
    {
        XDocument ReadXDocument(string path);
        string ReadAllText(string path);
        string ReadAllText(string path, Encoding encoding);
        Maybe<string> TryReadAllText(string path);
        bool TryWriteText(string path, string text);
        bool TryWriteText(string path, string text, Encoding encoding);
        void WriteBytes(string path, byte[] bytes);
        bool ExistsFile(string filePath);
        IEnumerable<string> GetFilesInFolder(string folderPath);
        long GetFileSizeInBytes(string filePath);
        byte[] ReadAllBytes(string filePath);
        string GetTempFilePath(string extension);
        bool TryDelete(string path);
        bool TrySaveEntireStream(Stream stream, string path);
        string GetSafeFileName(string filename);
        bool TryMove(string sourceFilePath, string destinationFilePath);
        /// <summary>
        /// encoding defaults to null, which leaves the encoding choice to the implementation.
        /// </summary>
        bool TrySaveXDocument(XDocument xDocument, string path, Encoding encoding = null);
        bool TryWriteBytes(string path, byte[] bytes);
        Maybe<IEnumerable<string>> TryGetFilesInFolder(string folderPath, string searchPattern);
        bool DirectoryExists(string directoryPath);
        void Move(string sourceFilePath, string destinationFilePath);
        IEnumerable<string> GetDirectories(string folderPath);
        void CreateDirectory(string directoryPath);
        Stream CreateFile(string path);
        string GetDirectoryName(string path);
        /// <summary>
        /// Takes a parameter named uri, where ReadXDocument takes a path.
        /// </summary>
        XDocument TryReadXDocument(string uri);
        string GetFileName(string path);
        string GetFileExtension(string path);
        /// <summary>
        /// The defaults open an existing file read-only while still letting other handles read it.
        /// </summary>
        Stream OpenFile(string filePath, FileMode fileMode = FileMode.Open, FileAccess fileAccess = FileAccess.Read, FileShare fileShare = FileShare.Read);
        string GetParentFolderName(string path);
        bool TryDeleteFolder(string path, bool isRecursive = false);
        /// <summary>
        /// Both flags default to false, and TryDeleteFolder shares the isRecursive default.
        /// </summary>
        void DeleteFolder(string path, bool isRecursive = false, bool forceDelete = false);

        void MoveDirectory(string sourcePath, string destinationPath);
        void Copy(string sourceFilePath, string destinationFilePath, bool overwrite);
        bool TryAppendText(string path, string text);
        string[] ReadAllLines(string filePath);
        bool TryCreateDirectory(string directoryPath);
        void WriteText(string path, string text);
        void WriteText(string path, string text, Encoding encoding);
        void WriteAllLines(string path, string[] text);
        DateTime GetLastWriteTime(string path);
        Maybe<DateTime> TryGetLastWriteTime(string path);
        void CopyDirectory(string sourceDirectory, string destDirectory, bool copySubDirs);
        void CopyDirectory(string sourceDirectory, string destDirectory, bool copySubDirs, bool overwrite);
        void CopyDirectoryAndContinueOnError(string sourceDirectory, string destDirectory, bool copySubDirs, bool overwrite);
        /// <summary>
        /// Overloads GetFilesInFolder with a search pattern and takes the same parameters as
        /// TryGetFilesInFolder.
        /// </summary>
        IEnumerable<string> GetFilesInFolder(string folderPath, string searchPattern);
        IEnumerable<string> TryEnumerateDirectories(string path);
        string GetFullPath(string path);
    }
}
