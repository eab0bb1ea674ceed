using System.Collections.Generic;
using System.Globalization;

namespace Atlas.Um.Bul.Translation
{
    public interface ILanguageSettings
    {
        CultureInfo CurrentLanguage { get; }

        IEnumerable<CultureInfo> FindInstalledLanguages();

        /// <summary>
        /// The two-letter code of the language to use from the next start on.
        /// </summary>
        string CurrentLanguageCode { set; }
    }
}
