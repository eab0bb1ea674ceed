// Stand-in for a device: the result codes of the Rockey dongle calls below.
namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    public enum Ry4ErrCode : uint
    {
        ERR_SUCCESS = 0,
        ERR_NO_ROCKEY = 3,
        ERR_INVALID_HANDLE = 4,
        ERR_NET_LOGIN = 47
    }
}
