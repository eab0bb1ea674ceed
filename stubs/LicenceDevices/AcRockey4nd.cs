// Stand-in for a device: the local Rockey USB dongle. No key is ever attached, so nothing is found,
// opened, read or written, and no licence word is ever returned.
namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    public class AcRockey4nd : IRockey4nd
    {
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
