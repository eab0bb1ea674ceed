/*
 * Reports whether `Environment.UserDomainName` matches any entry of a fixed list of domain names,
 * comparing case-insensitively with the invariant culture.
 */
using System;
using System.Linq;

namespace ValleVex.Licensing
{
    public static class DomainNameReader
    {
        private static readonly string[] InternalDomainNames = new string[]{"GARVOBEX","BRASATRA","EMEA","NASA","APAC"};
        public static bool IsUserInObriTiaDomain
        {
            get
            {
                return InternalDomainNames.Any(s => s.Equals(Environment.UserDomainName, StringComparison.InvariantCultureIgnoreCase));
            }
        }
    }
}
