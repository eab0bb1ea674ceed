/*
 * An implementation of ILicenseHandler that adds no members of its own.
 */
namespace Atlas.Um.Bul.Common.Licensing
{
    public class LocalLicenseHandler : ILicenseHandler
    {
    }
}
