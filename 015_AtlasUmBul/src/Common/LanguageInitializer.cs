using System.Globalization;
using Atlas.Um.Bul.Translation;

namespace Atlas.Um.Bul.Common
{
    public static class LanguageInitializer
    {
        /// <summary>
        /// Sets the UI language of this and later threads to the one stored through
        /// ILanguageSettings; with none stored, the system's stays.
        /// </summary>
        public static void Initialize()
        {
            var languageCode = new LanguageSettings(new DefaultGlobals()).CurrentLanguageCode;
            if (string.IsNullOrEmpty(languageCode))
            {
                return;
            }

            var culture = new CultureInfo(languageCode);
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            CultureInfo.CurrentUICulture = culture;
        }
    }
}
