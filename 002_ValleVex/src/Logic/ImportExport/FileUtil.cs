/*
 * Adds the missing backslash after a drive letter and colon.
 */
using System.IO.IsolatedStorage;

namespace ValleVex.Logic.ImportExport
{
    public class FileUtil
    {
        /// <summary>
        /// Example: "C:" becomes "C:\", "C:data" becomes "C:\data", and "C:\data" is unchanged;
        /// shorter strings pass through and null throws.
        /// </summary>
        public static string MakeSureBackslashAppearsAfterDriveLetter(string path)
        {
            if (path.Length == 2 && path[1] == ':')
            {
                return path + @"\";
            }

            if (path.Length > 2 && path[1] == ':' && path[2] != '\\')
            {
                return path.Insert(2, @"\");
            }

            return path;
        }
    }
}
