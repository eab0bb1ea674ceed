/*
 * Declares GetLanguages, which lists languages as CultureInfo values.
 */
using System.Collections.Generic;
using System.Globalization;

namespace ValleVex.Translation
{
    public interface ITranslator
    {
        IList<CultureInfo> GetLanguages();
    }
}
