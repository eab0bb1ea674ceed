/*
 * Extends the GUID-keyed enumeration base with an IREDES string per value, plus static lookup by
 * that string using EqualsInvariantIgnoreCase over all values from GetValues.
 */
using System;
using System.Linq;
using ValleVex.Utils;

namespace ValleVex.Iredes.Services.ImportUtils
{
    [Serializable]
    public abstract class SuperEnumIredesFileFormatBase<T> : SuperEnumGuidBase<T> where T : SuperEnumIredesFileFormatBase<T>
    {
        protected SuperEnumIredesFileFormatBase(Guid id, string displayName, string iredesString) : base(id, displayName)
        {
            IredesString = iredesString;
        }

        public string IredesString { get; protected set; }

        /// <summary>
        /// Single throws when no value matches or when more than one shares the string, so call
        /// IredesStringIsDefined first if absence is possible.
        /// </summary>
        public static T GetByIredesString(string iredesString)
        {
            return GetValues().Single(x => x.IredesString.EqualsInvariantIgnoreCase(iredesString));
        }

        public static bool IredesStringIsDefined(string iredesString)
        {
            return GetValues().Any(x => x.IredesString.EqualsInvariantIgnoreCase(iredesString));
        }
    }
}
