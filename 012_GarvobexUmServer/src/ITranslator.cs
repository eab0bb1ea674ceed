/*
 * Translates a text for the given culture and returns the translated string.
 */
using System.Globalization;

namespace Garvobex.Um.Server
{
    public interface ITranslator
    {
        string Translate(string text, CultureInfo culture);
    }
}
