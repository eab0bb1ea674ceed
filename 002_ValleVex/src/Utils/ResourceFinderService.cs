using System.IO;
using System.Linq;
using System.Reflection;

namespace ValleVex.Utils
{
    /// <summary>
    /// Reads an embedded text resource of Assembly. The name may be the full manifest name or its
    /// end, e.g. "Scripts.001.sql"; Nothing when no resource matches.
    /// </summary>
    public class ResourceFinderService : IResourceFinderService
    {
        public Assembly Assembly { get; set; }

        public Maybe<string> FindResource(string name)
        {
            var names = Assembly.GetManifestResourceNames();
            var resourceName = names.FirstOrDefault(x => x == name) ?? names.FirstOrDefault(x => x.EndsWith("." + name));
            if (resourceName == null)
            {
                return Maybe<string>.Nothing;
            }

            using (var stream = Assembly.GetManifestResourceStream(resourceName))
            using (var reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().ToMaybe();
            }
        }
    }
}
