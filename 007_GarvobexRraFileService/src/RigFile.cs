/*
 * Holds one file read from a rig's folder: the rig serial, file name, raw bytes, write time
 * truncated to seconds, and its classified type.
 */
using Garvobex.Um.Core;
using System;

namespace Garvobex.RraFileService
{
    public class RigFile
    {
        public RigFile(string rigSerial, string fileName, byte[] bytes, DateTime creationDate, LogFileType type)
        {
            FileName = fileName;
            Bytes = bytes;
            CreationDate = creationDate;
            Type = type;
            RigSerial = rigSerial;
        }

        public string RigSerial { get;  }
        public string FileName { get; }
        /// <summary>
        /// Stores the array reference it was given, so any later change to that array is visible
        /// here.
        /// </summary>
        public byte[] Bytes { get; }
        public DateTime CreationDate { get; }
        public LogFileType Type { get; }
    }
}
