/*
 * Token signing settings: SectionName names a configuration section, and Secret holds the signing
 * key text.
 */
namespace Garvobex.Um.Server.Authentication
{
    public class AuthenticationOptions
    {
        public const string SectionName = "Authentication";

        public string Secret { get; set; }
    }
}
