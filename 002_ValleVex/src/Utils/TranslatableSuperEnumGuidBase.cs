using System;

namespace ValleVex.Utils
{
    /// <summary>
    /// Guid ids; T must be the deriving type itself, e.g. class Color :
    /// TranslatableSuperEnumGuidBase&lt;Color&gt;.
    /// </summary>
    [Serializable]
    public abstract class TranslatableSuperEnumGuidBase<T> : TranslatableSuperEnumGenericBase<T, Guid> where T : TranslatableSuperEnumGuidBase<T>
    {
        /// <summary>
        /// The Enum base that supports translations.
        /// </summary>
        /// <param name="id">The enums inner id.</param>
        /// <param name="translationKey">The text on which to search for the translation for the current language.</param>
        protected TranslatableSuperEnumGuidBase(Guid id, string translationKey) : base(id, translationKey)
        {
        }
    }
}
