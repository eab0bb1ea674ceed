/*
 * Pairs parsed navigation data with the raw extra-info text bytes.
 */
using Garvobex.Um.Core.Navigation;

namespace Garvobex.Um.Core.Parsers.Mwd.Boomer
{
    public class ExtraInfo
    {
        public NavigationData NavigationData { get; set; }

        public byte[] Serialized { get; set; }
    }
}
