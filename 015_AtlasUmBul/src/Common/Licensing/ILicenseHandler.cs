namespace Atlas.Um.Bul.Common.Licensing
{
    /// <summary>
    /// The team server's local licence; both programs register it, nothing calls a member of it.
    /// </summary>
    public interface ILicenseHandler
    {
    }
}
