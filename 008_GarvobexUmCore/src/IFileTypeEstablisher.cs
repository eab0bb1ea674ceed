/*
 * Declares log file kinds and a contract that classifies a file from its name plus its content,
 * given either as bytes or as a stream.
 */
using System.IO;

namespace Garvobex.Um.Core
{
    public enum LogFileType
    {
        BoomerQualityLog,
        BoomerMwdLog,
        IredesQualityLog,
        IredesMwdLog,
        WelnenoProfileLog = 5,
        IredesDrillPlan = 6,
        /// <summary>
        /// Explicitly 4, which fills the gap between IredesMwdLog (3) and WelnenoProfileLog (5).
        /// </summary>
        Unrecognized = 4
    }

    public interface IFileTypeEstablisher
    {
        LogFileType GetFileType(string fileName, byte[] fileContent);
        LogFileType GetFileType(string fileName, Stream fileContent);
    }
}
