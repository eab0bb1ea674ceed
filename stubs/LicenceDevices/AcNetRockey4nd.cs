// Stand-in for a device: the network Rockey dongle behind a licence server. The login to the server
// always fails and no key is ever found, so no licence word is ever returned.
namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    public class AcNetRockey4nd : AcRockey4nd
    {
        /// <summary>Logs in to the licence server named in the ini file's SearchList.</summary>
        public Ry4ErrCode Login(string iniPathname)
        {
            return Ry4ErrCode.ERR_NET_LOGIN;
        }
    }
}
