using System;

namespace ValleVex.Utils
{
    [Serializable]
    public abstract class TranslatableSuperEnumGenericBase<T, TId> : SuperEnumGenericBase<T, TId> where T : SuperEnumGenericBase<T, TId>
    {
        /// <summary>
        /// The Enum base that supports translations.
        /// </summary>
        /// <param name="id">The enums inner id.</param>
        /// <param name="translationKey">The text on which to search for the translation for the current language.</param>
        protected TranslatableSuperEnumGenericBase(TId id, string translationKey) : base(id, string.Empty)
        {
            // The base gets an empty string as its second argument; the translation key is kept
            // only here and set once.
            TranslationKey = translationKey;
        }

        public string TranslationKey { get; }
    }
}
