using System;

namespace ValleVex.Utils
{
    /// <summary>
    /// Guid ids; T must be the deriving type itself.
    /// </summary>
    [Serializable]
    public abstract class SuperEnumGuidBase<T> : SuperEnumGenericBase<T, Guid> where T : SuperEnumGuidBase<T>
    {
        protected SuperEnumGuidBase(Guid id, string displayName) : base(id, displayName)
        {
        }
    }
}
