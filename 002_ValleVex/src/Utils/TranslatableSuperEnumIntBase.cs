namespace ValleVex.Utils
{
    /// <summary>
    /// Int ids with the same self-type rule for T; unlike the Guid variant, not marked
    /// Serializable.
    /// </summary>
    public abstract class TranslatableSuperEnumIntBase<T> : TranslatableSuperEnumGenericBase<T, int> where T :
        TranslatableSuperEnumIntBase<T>
    {
        /// <summary>
        /// The Enum base that supports translations.
        /// </summary>
        /// <param name="id">The enums inner id.</param>
        /// <param name="translationKey">The text on which to search for the translation for the current language.</param>
        protected TranslatableSuperEnumIntBase(int id, string translationKey) : base(id, translationKey)
        {
        }
    }
}
