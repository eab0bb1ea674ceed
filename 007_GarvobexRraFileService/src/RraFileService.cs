/*
 * Gathers files written after a cutoff from each rig's "From Machine" folder under a root folder.
 * All disk access goes through IFileSystem, and IFileTypeEstablisher classifies each file by its
 * name and content. The result is a lazy LINQ sequence, so nothing is listed or read until it is
 * enumerated, and each enumeration reads the disk again.
 */
using Garvobex.Um.Core;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Garvobex.RraFileService
{
    public class RraFileService : IRraFileService
    {
        private readonly IFileSystem _fileSystem;
        private readonly IFileTypeEstablisher _fileTypeEstablisher;

        public RraFileService(IFileSystem fileSystem, IFileTypeEstablisher fileTypeEstablisher)
        {
            _fileSystem = fileSystem;
            _fileTypeEstablisher = fileTypeEstablisher;
        }

        public IEnumerable<RigFile> GetFilesFrom(
            DateTime creationDate, string RRAFolder, IEnumerable<string> rigSerials, IEnumerable<string> fileExtensions) 
                => rigSerials.SelectMany(rigSerial =>
                    {
                        // Whitespace is stripped only for the folder name, and the RigFile keeps
                        // the serial as given: "AB 12" reads <root>/AB12/From Machine but is
                        // reported as "AB 12".
                        var machinePath = Path.Combine(RRAFolder, rigSerial.RemoveWhitespaces(), "From Machine");

                        // A rig without a folder adds no files and raises no error.
                        if (!_fileSystem.DirectoryExists(machinePath))
                            return new List<RigFile>();

                        return _fileSystem.GetFilesInFolderRecursively(machinePath, fileExtensions)
                            .Select(filePath => new { FilePath = filePath, CreationDate = TruncateToSeconds(_fileSystem.GetLastWriteTime(filePath)) })
                            .Where(x => x.CreationDate > creationDate)
                            .Select(x => new { Content = _fileSystem.ReadAllBytes(x.FilePath), FileName = Path.GetFileName(x.FilePath), x.CreationDate })
                            .Select(x => new RigFile(rigSerial, x.FileName, x.Content, x.CreationDate, _fileTypeEstablisher.GetFileType(x.FileName, x.Content)));
                    });

        /// <summary>
        /// Drops sub-second ticks, and the result's Kind is always Unspecified.
        /// </summary>
        private static DateTime TruncateToSeconds(DateTime dateTime) => new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
    }
}
