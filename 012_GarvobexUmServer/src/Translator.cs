/*
 * Looks up resource strings for a culture, using the text as the key; falls back through parent
 * cultures, and returns the text unchanged if nothing matches.
 */
using System.Globalization;
using System.Resources;

namespace Garvobex.Um.Server
{
    public class Translator : ITranslator
    {
        private readonly ResourceManager _resourceManager;

        public Translator()
        {
            _resourceManager = new ResourceManager(typeof(Properties.Resources));
        }

        public string Translate(string text, CultureInfo culture)
        {
            return _resourceManager.GetString(text, culture) ?? text;
        }
    }
}
