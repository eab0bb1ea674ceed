/*
 * Like the plain IREDES format base, but built on the legacy-format base, so each value also
 * carries a legacy file format id. Lookup by IREDES string uses EqualsInvariantIgnoreCase across
 * all values.
 */
using System;
using System.Linq;
using ValleVex.Utils;

namespace ValleVex.Iredes.Services.ImportUtils
{
    [Serializable]
    public abstract class SuperEnumIredesLegacyFileFormatBase<T> : SuperEnumLegacyFileFormatBase<T>
        where T : SuperEnumIredesLegacyFileFormatBase<T>
    {
        protected SuperEnumIredesLegacyFileFormatBase(Guid id, string displayName, int legacyFileFormatId, string iredesString)
            : base(id, displayName, legacyFileFormatId)
        {
            IredesString = iredesString;
        }

        public string IredesString { get; protected set; }

        /// <summary>
        /// Single throws on zero or several matches, and IredesStringIsDefined tests for absence
        /// without throwing.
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
