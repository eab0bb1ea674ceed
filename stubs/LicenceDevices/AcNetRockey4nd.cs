// Stand-in for a device: the network Rockey dongle behind a licence server. The login to the server
// always fails and no key is ever found, so no licence word is ever returned.
namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    public class AcNetRockey4nd : IRockey4nd
    {
        /// <summary>Logs in to the licence server named in the ini file's SearchList.</summary>
        public Ry4ErrCode Login(string iniPathname)
        {
            return Ry4ErrCode.ERR_NET_LOGIN;
        }

        public Ry4ErrCode Find(int keyIndex, out uint hardwareId)
        {
            hardwareId = 0;
            return Ry4ErrCode.ERR_NO_ROCKEY;
        }

        public Ry4ErrCode Open(int keyIndex, out ushort handle)
        {
            handle = 0;
            return Ry4ErrCode.ERR_NO_ROCKEY;
        }

        public Ry4ErrCode Close(ushort handle)
        {
            return Ry4ErrCode.ERR_INVALID_HANDLE;
        }

        public Ry4ErrCode Read(ushort handle, int wordOffset, ushort[] words)
        {
            return Ry4ErrCode.ERR_INVALID_HANDLE;
        }

        public Ry4ErrCode Write(ushort handle, int wordOffset, ushort[] words)
        {
            return Ry4ErrCode.ERR_INVALID_HANDLE;
        }

        public Ry4ErrCode ReadModule(ushort handle, int module, out ushort value)
        {
            value = 0;
            return Ry4ErrCode.ERR_INVALID_HANDLE;
        }

        public Ry4ErrCode WriteModule(ushort handle, int module, ushort value, bool canBeDecreased)
        {
            return Ry4ErrCode.ERR_INVALID_HANDLE;
        }
    }
}
