/*
 * Wraps file, directory, path and XDocument operations from System.IO behind IFileGateway. Plain
 * methods call the framework directly and let its exceptions reach the caller. The Try methods run
 * the same work through Try.Run, or through their own try/catch, with the injected logger and a
 * message that names the path. They report the outcome as a bool, a Maybe, null or an empty
 * sequence. XML saving serializes the whole document into memory before one byte write through
 * TryWriteBytes, and directory copying and forced deletion walk subfolders recursively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ValleVex.ErrorHandling;
using ValleVex.Logging;
using ValleVex.Utils;

namespace ValleVex.Io
{
    public class FileGateway : IFileGateway
    {
        /// <summary>
        /// Used by the Try methods: either passed to Try.Run or called from their own catch blocks.
        /// </summary>
        private readonly ILogger _logger;

        public FileGateway(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Load failures throw to the caller; KeyValueRepository relies on that to fall back to a
        /// fresh default document.
        /// </summary>
        public XDocument ReadXDocument(string path)
        {
            return XDocument.Load(path);
        }

        /// <summary>
        /// On any load failure, the exception message is logged and null is returned, so callers
        /// must check for null.
        /// </summary>
        public XDocument TryReadXDocument(string uri)
        {
            try
            {
                return XDocument.Load(uri);
            }
            catch (Exception e)
            {
                _logger.Error(e.Message, e);
            }

            return null;
        }

        /// <summary>
        /// Nothing touches the target file until serialization has finished in memory. Exceptions
        /// from serializing propagate, while the final write is reported through TryWriteBytes'
        /// bool.
        /// </summary>
        public bool TrySaveXDocument(XDocument xDocument, string path, Encoding encoding = null)
        {
            // A null encoding falls back to Utf8EncodingWithoutByteOrderMark, the same encoding
            // XmlFileSerializer writes with.
            if (encoding == null)
            {
                encoding = new Utf8EncodingWithoutByteOrderMark();
            }

            var settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = encoding
            };

            using (var tempfile = new MemoryStream())
            {
                // The writer is disposed before the buffer is read, which flushes all pending XML
                // into the stream.
                using (var xmlWriter = XmlWriter.Create(tempfile, settings))
                {
                    xDocument.Save(xmlWriter);
                }

                // MemoryStream's internal buffer is usually larger than its data. Setting Capacity
                // to Length reallocates it to the exact size, so GetBuffer returns only the
                // written bytes. Example: 1000 bytes in a 1024-byte buffer would otherwise write
                // 24 trailing zero bytes.
                tempfile.Capacity = (int)tempfile.Length;
                var bytesToWrite = tempfile.GetBuffer();
                return TryWriteBytes(path, bytesToWrite);
            }
        }

        public string ReadAllText(string path)
        {
            return File.ReadAllText(path);
        }

        public string ReadAllText(string path, Encoding encoding)
        {
            return File.ReadAllText(path, encoding);
        }

        /// <summary>
        /// Hands the read and the logger to Try.Run with no custom message and returns its Maybe.
        /// </summary>
        public Maybe<string> TryReadAllText(string path)
        {
            return Try.Run(() => ReadAllText(path), _logger);
        }

        /// <summary>
        /// The message names the path so that logged failures point to the file; the file is
        /// replaced entirely, not appended to.
        /// </summary>
        public bool TryWriteText(string path, string text)
        {
            var errorMessage = "TryWriteText failed for path: " + path;

            return Try.Run(
                () => { WriteText(path, text); },
                _logger,
                errorMessage);
        }

        public void WriteText(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        public void WriteText(string path, string text, Encoding encoding)
        {
            File.WriteAllText(path, text, encoding);
        }

        public void WriteAllLines(string path, string[] text)
        {
            File.WriteAllLines(path, text);
        }

        /// <summary>
        /// Writes with an explicit encoding, calling File.WriteAllText directly rather than the
        /// WriteText overload.
        /// </summary>
        public bool TryWriteText(string path, string text, Encoding encoding)
        {
            var errorMessage = "TryWriteText failed for path: " + path;

            return Try.Run(
                () => { File.WriteAllText(path, text, encoding); },
                _logger,
                errorMessage);
        }

        /// <summary>
        /// File.AppendAllText creates the file when it is missing and otherwise adds the text at
        /// its end.
        /// </summary>
        public bool TryAppendText(string path, string text)
        {
            var errorMessage = "TryAppendTextToFile failed for path: " + path;

            return Try.Run(
                () => { File.AppendAllText(path, text); },
                _logger,
                errorMessage);
        }

        /// <summary>
        /// TrySaveXDocument ends here; the bytes replace any existing file content.
        /// </summary>
        public bool TryWriteBytes(string path, byte[] bytes)
        {
            var errorMessage = "TryWriteBytes failed for path: " + path;

            return Try.Run(
                () => { WriteBytes(path, bytes); },
                _logger,
                errorMessage);
        }

        public void WriteBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }

        public bool ExistsFile(string filePath)
        {
            return File.Exists(filePath);
        }

        public bool DirectoryExists(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }

        /// <summary>
        /// Directory.GetFiles returns only top-level files, not subfolder contents, and each path
        /// starts with folderPath as given.
        /// </summary>
        public IEnumerable<string> GetFilesInFolder(string folderPath)
        {
            return Directory.GetFiles(folderPath);
        }

        public IEnumerable<string> GetFilesInFolder(string folderPath, string searchPattern)
        {
            return Directory.GetFiles(folderPath, searchPattern);
        }

        /// <summary>
        /// AsEnumerable fixes the lambda's result type to IEnumerable&lt;string&gt;, so Try.Run
        /// yields Maybe&lt;IEnumerable&lt;string&gt;&gt; rather than Maybe&lt;string[]&gt;.
        /// </summary>
        public Maybe<IEnumerable<string>> TryGetFilesInFolder(string folderPath, string searchPattern)
        {
            return Try.Run(() => Directory.GetFiles(folderPath, searchPattern).AsEnumerable(), _logger);
        }

        public IEnumerable<string> GetDirectories(string folderPath)
        {
            return Directory.GetDirectories(folderPath);
        }

        public bool TryCreateDirectory(string directoryPath)
        {
            var errorMessage = "TryCreateDirectory failed for directoryPath: " + directoryPath;

            return Try.Run(
                () => { CreateDirectory(directoryPath); },
                _logger,
                errorMessage);
        }

        public void CreateDirectory(string directoryPath)
        {
            Directory.CreateDirectory(directoryPath);
        }

        /// <summary>
        /// FileInfo.Length throws FileNotFoundException when the file does not exist; a missing
        /// file is not reported as zero.
        /// </summary>
        public long GetFileSizeInBytes(string filePath)
        {
            var info = new FileInfo(filePath);
            return info.Length;
        }

        public byte[] ReadAllBytes(string filePath)
        {
            return File.ReadAllBytes(filePath);
        }

        public string[] ReadAllLines(string filePath)
        {
            return File.ReadAllLines(filePath);
        }

        /// <summary>
        /// Only builds a path and creates no file. Example: extension "xml" gives a new GUID plus
        /// ".xml" under the system temp folder, while passing ".xml" would produce a double dot.
        /// </summary>
        public string GetTempFilePath(string extension)
        {
            var tempFileName = Guid.NewGuid() + "." + extension;
            return Path.Combine(Path.GetTempPath(), tempFileName);
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so that case does not count as a failure.
        /// </summary>
        public bool TryDelete(string path)
        {
            var errorMessage = "TryDelete failed for path: " + path;

            return Try.Run(
                () => { File.Delete(path); },
                _logger,
                errorMessage);
        }

        /// <summary>
        /// With isRecursive false, Directory.Delete fails for a non-empty folder.
        /// </summary>
        public bool TryDeleteFolder(string path, bool isRecursive = false)
        {
            var errorMessage = "TryDeleteFolder failed for path: " + path;

            return Try.Run(
                () => { Directory.Delete(path, isRecursive); },
                _logger,
                errorMessage);
        }

        /// <summary>
        /// forceDelete resets file attributes first, because a read-only file makes a recursive
        /// Directory.Delete throw.
        /// </summary>
        public void DeleteFolder(string path, bool isRecursive = false, bool forceDelete = false)
        {
            if (forceDelete)
            {
                ClearAttributes(path);
            }

            Directory.Delete(path, isRecursive);
        }

        /// <summary>
        /// Recurses depth-first into subfolders before resetting this folder's files to Normal.
        /// Folders keep their own attributes, and a missing path is skipped silently.
        /// </summary>
        private static void ClearAttributes(string currentDir)
        {
            if (Directory.Exists(currentDir))
            {
                var subDirs = Directory.GetDirectories(currentDir);
                foreach (var dir in subDirs)
                {
                    ClearAttributes(dir);
                }

                var files = Directory.GetFiles(currentDir);
                foreach (var file in files)
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
            }
        }

        public bool TrySaveEntireStream(Stream stream, string path)
        {
            var errorString = "TrySaveEntireStream failed for path: " + path;

            return Try.Run(
                () => { SaveEntireStream(stream, path); },
                _logger,
                errorString);
        }

        /// <summary>
        /// Copies from the start of the stream whatever its current position, then restores that
        /// position for the caller. The stream must therefore be seekable, and File.Create
        /// overwrites any existing file.
        /// </summary>
        private void SaveEntireStream(Stream stream, string path)
        {
            using (var fileStream = File.Create(path))
            {
                var prevPosition = stream.Position;
                stream.Position = 0;
                stream.CopyTo(fileStream);
                stream.Position = prevPosition;
            }
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public string GetFileExtension(string path)
        {
            return Path.GetExtension(path);
        }

        /// <summary>
        /// Each character that is invalid in file names on the current platform becomes '-'.
        /// Example on Windows: "a/b:c.txt" becomes "a-b-c.txt".
        /// </summary>
        public string GetSafeFileName(string filename)
        {
            var sanitizedFilename = filename;

            foreach (var c in Path.GetInvalidFileNameChars())
            {
                sanitizedFilename = sanitizedFilename.Replace(c, '-');
            }

            return sanitizedFilename;
        }

        public void Move(string sourceFilePath, string destinationFilePath)
        {
            File.Move(sourceFilePath, destinationFilePath);
        }

        public void Copy(string sourceFilePath, string destinationFilePath, bool overwrite)
        {
            File.Copy(sourceFilePath, destinationFilePath, overwrite);
        }

        /// <summary>
        /// The two-argument File.Move throws when the destination already exists, so an existing
        /// file is never overwritten here.
        /// </summary>
        public bool TryMove(string sourceFilePath, string destinationFilePath)
        {
            var errorMessage = "TryMove failed for sourceFilePath: " + sourceFilePath 
                + " destinationFilePath: " + destinationFilePath;

            return Try.Run(
                () => { File.Move(sourceFilePath, destinationFilePath);  },
                _logger,
                errorMessage);
        }

        public void MoveDirectory(string sourcePath, string destinationPath)
        {
            Directory.Move(sourcePath, destinationPath);
        }

        public Stream CreateFile(string path)
        {
            return File.Create(path);
        }

        /// <summary>
        /// The defaults open an existing file read-only while letting other handles read it too;
        /// the caller owns the returned stream and must dispose it.
        /// </summary>
        public Stream OpenFile(string filePath, FileMode fileMode = FileMode.Open, FileAccess fileAccess = FileAccess.Read, FileShare fileShare = FileShare.Read)
        {
            return File.Open(filePath, fileMode, fileAccess, fileShare);
        }

        /// <summary>
        /// Returns the parent's full path, not just its name; Directory.GetParent returns null for
        /// a root path, which makes this throw a NullReferenceException.
        /// </summary>
        public string GetParentFolderName(string path)
        {
            return Directory.GetParent(path).FullName;
        }

        /// <summary>
        /// Returns only the last path segment. Example: "C:\data\logs" gives "logs", where
        /// Path.GetDirectoryName would give "C:\data".
        /// </summary>
        public string GetDirectoryName(string path)
        {
            var dirInfo = new DirectoryInfo(path);
            return dirInfo.Name;
        }

        public DateTime GetLastWriteTime(string path)
        {
            return File.GetLastWriteTime(path);
        }

        public Maybe<DateTime> TryGetLastWriteTime(string path)
        {
            return Try.Run(() => File.GetLastWriteTime(path), _logger);
        }

        /// <summary>
        /// Copies without overwriting, so an existing file of the same name in the destination
        /// makes the copy throw.
        /// </summary>
        public void CopyDirectory(string sourceDirectory, string destDirectory, bool copySubDirs)
        {
            CopyDirectory(sourceDirectory, destDirectory, copySubDirs, false);
        }

        /// <summary>
        /// Copies this folder's files first. When copySubDirs is set, it then recurses into each
        /// subfolder with copySubDirs forced to true, so the whole tree below is copied. The first
        /// failure throws and stops the copy, leaving a partial copy behind.
        /// </summary>
        public void CopyDirectory(string sourceDirectory, string destDirectory, bool copySubDirs, bool overwrite)
        {
            var dir = new DirectoryInfo(sourceDirectory);

            // Checked before the destination is created, so a missing source leaves nothing
            // created.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirectory);
            }

            if (!Directory.Exists(destDirectory))
            {
                Directory.CreateDirectory(destDirectory);
            }

            // get all files of the directory and copy them to a new location
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                var tempPath = Path.Combine(destDirectory, file.Name);
                var copiedFile = file.CopyTo(tempPath, overwrite);
                // Copies of read-only sources are made writable, so later overwrites or deletes of
                // the copy succeed.
                copiedFile.IsReadOnly = false;
            }

            // copy the subdirectories to new the location
            if (copySubDirs)
            {
                var subDirs = dir.GetDirectories();
                foreach (var subDir in subDirs)
                {
                    var newDestinationDir = Path.Combine(destDirectory, subDir.Name);
                    CopyDirectory(subDir.FullName, newDestinationDir, true, overwrite);
                }
            }
        }

        /// <summary>
        /// Walks the tree like CopyDirectory, but a failing single-file copy is logged and skipped.
        /// A missing source, a failed destination creation or a failed folder listing still throws,
        /// including from deeper levels.
        /// </summary>
        public void CopyDirectoryAndContinueOnError(string sourceDirectory, string destDirectory, bool copySubDirs,
            bool overwrite)
        {
            var dir = new DirectoryInfo(sourceDirectory);

            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirectory);
            }

            if (!Directory.Exists(destDirectory))
            {
                Directory.CreateDirectory(destDirectory);
            }

            // get all files of the directory and copy them to a new location
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                try
                {
                    var tempPath = Path.Combine(destDirectory, file.Name);
                    var copiedFile = file.CopyTo(tempPath, overwrite);
                    copiedFile.IsReadOnly = false;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message, ex);
                }
            }

            // copy the subdirectories to new the location
            if (copySubDirs)
            {
                var subDirs = dir.GetDirectories();
                foreach (var subDir in subDirs)
                {
                    var newDestinationDir = Path.Combine(destDirectory, subDir.Name);
                    CopyDirectoryAndContinueOnError(subDir.FullName, newDestinationDir, true, overwrite);
                }
            }
        }

        /// <summary>
        /// Only exceptions thrown by the call itself are caught and turned into an empty sequence.
        /// The sequence is lazy, so errors raised while iterating reach the caller.
        /// </summary>
        public IEnumerable<string> TryEnumerateDirectories(string path)
        {
            try
            {
                return Directory.EnumerateDirectories(path);
            }
            catch(Exception ex)
            {
                _logger.Error($"TryEnumerateDirectories failed for {path}", ex);
                return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// Relative paths resolve against the process's current working directory.
        /// </summary>
        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }
    }
}
