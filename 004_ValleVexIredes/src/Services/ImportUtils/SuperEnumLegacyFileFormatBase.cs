/*
 * Adds an optional integer legacy file format id to the GUID-keyed enumeration base. Which
 * constructor runs decides whether a value has an id. Reading the id from a value without one
 * throws, so the static lookups first filter to values that have an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Utils;

namespace ValleVex.Iredes.Services.ImportUtils
{
    [Serializable]
    public abstract class SuperEnumLegacyFileFormatBase<T> : SuperEnumGuidBase<T> where T : SuperEnumLegacyFileFormatBase<T>
    {
        /// <summary>
        /// Meaningful only when HasLegacyFileFormatId is true, and stays 0 for values built with
        /// the two-argument constructor.
        /// </summary>
        private int _legacyFileFormatId;

        protected SuperEnumLegacyFileFormatBase(Guid id, string displayName, int legacyFileFormatId) : base(id,displayName)
        {
            HasLegacyFileFormatId = true;
            LegacyFileFormatId = legacyFileFormatId;
        }
        /// <summary>
        /// Values created here have no legacy id, and reading LegacyFileFormatId on them throws
        /// ApplicationException.
        /// </summary>
        protected SuperEnumLegacyFileFormatBase(Guid id, string displayName) : base(id, displayName)
        {
            HasLegacyFileFormatId = false;
        }

        public bool HasLegacyFileFormatId { get; private set; }

        public int LegacyFileFormatId
        {
            get
            {
                if (!HasLegacyFileFormatId)
                    throw new ApplicationException(GetType().Name + "." + this + " does not have a LegacyFileFormatId.");
                return _legacyFileFormatId;
            }
            private set { _legacyFileFormatId = value; }
        }

        /// <summary>
        /// Single throws if no value with an id matches, or if two values share the same id.
        /// </summary>
        public static T GetByLegacyFileFormatId(int legacyFileFormatId)
        {
            return GetLegacyFileFormatValues().Single(x => x.LegacyFileFormatId == legacyFileFormatId);
        }

        /// <summary>
        /// The filter is required because the lookups read LegacyFileFormatId, which would throw
        /// for values without an id.
        /// </summary>
        private static IEnumerable<T> GetLegacyFileFormatValues()
        {
            return GetValues().Where(x => x.HasLegacyFileFormatId);
        }

        public static bool LegacyFileFormatIdIsDefined(int legacyFileFormatId)
        {
            return GetLegacyFileFormatValues().Any(x => x.LegacyFileFormatId == legacyFileFormatId);
        }
    }
}
