using System;
using System.IO;
using ValleVex.Extensions;

namespace ValleVex.Utils
{
    public static class AcEnvironment
    {
        /// <summary>
        /// The folder this assembly was loaded from, without a trailing separator.
        /// </summary>
        public static string AssemblyDirectory => Path.GetDirectoryName(typeof(AcEnvironment).Assembly.Location);

        /// <summary>
        /// Marks a date as not set; it is the SQL-safe 1900-01-01.
        /// </summary>
        public static DateTime DefaultOldDateTime => DateTimeInitialization.GetSafeSqlDefaultDateTime();
    }
}
