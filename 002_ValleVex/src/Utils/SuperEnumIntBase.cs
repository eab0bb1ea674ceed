using System;

namespace ValleVex.Utils
{
    /// <summary>
    /// Int ids; T must be the deriving type itself.
    /// </summary>
    [Serializable]
    public abstract class SuperEnumIntBase<T> : SuperEnumGenericBase<T, int> where T : SuperEnumIntBase<T>
    {
        protected SuperEnumIntBase(int id) : base(id)
        {
        }

        protected SuperEnumIntBase(int id, string displayName) : base(id, displayName)
        {
        }
    }
}
