/*
 * Mutable value type that pairs a server address with a 16-bit license count.
 */
namespace ValleVex.Licensing.ApplicationLicenses
{
  public struct SentinelServerInfo
  {
    public string ServerAddress;
    public ushort NumberOfLicenses;

    public SentinelServerInfo(string serverAddress, ushort numberOfLicenses)
    {
      ServerAddress = serverAddress;
      NumberOfLicenses = numberOfLicenses;
    }
  }
}
