using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Atlas.Um.Bul.Common;
using Atlas.Um.Bul.Properties;
using ValleVex.Translation;

namespace Atlas.Um.Bul.Translation
{
    /// <summary>
    /// The chosen language is stored as its code in Language.txt in the team server's all-users
    /// folder; LanguageInitializer applies it at start.
    /// </summary>
    public class LanguageSettings : ILanguageSettings
    {
        private readonly string _filePath;

        public LanguageSettings(IGlobals globals)
        {
            _filePath = Path.Combine(globals.Um10TeamServerAllUsersAppDataFolder, "Language.txt");
        }

        public CultureInfo CurrentLanguage
        {
            get { return CultureInfo.CurrentUICulture; }
        }

        /// <summary>
        /// The languages the texts are translated to.
        /// </summary>
        public IEnumerable<CultureInfo> FindInstalledLanguages()
        {
            return new Translator(Resources.ResourceManager).GetLanguages();
        }

        public string CurrentLanguageCode
        {
            get { return File.Exists(_filePath) ? File.ReadAllText(_filePath).Trim() : null; }
            set
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
                File.WriteAllText(_filePath, value);
            }
        }
    }
}
