/*
 * Lists the cultures that the given ResourceManager has resources for. Each call probes every
 * culture the system knows.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using ValleVex.Extensions;

namespace ValleVex.Translation
{
    public class Translator : ITranslator
    {
        private readonly ResourceManager _resourceManager;

        public Translator(ResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public IList<CultureInfo> GetLanguages()
        {
            return 
                CultureInfo.GetCultures(CultureTypes.AllCultures).
                    Where(x => _resourceManager.GetResourceSet(x, true, false) != null).
                    Where(x => !x.Name.IsEmpty()).
                    ToList();
        }
    }

}
