// Stand-in for a device: the Sentinel key. Initialisation always answers false (no key present),
// so nothing is read or written and no licence word is ever returned.
namespace ValleVex.Licensing.ApplicationLicenses.SentinelLicense
{
    public class AcSentinel
    {
        /// <summary>Looks for a Sentinel key holding the given application's licence.</summary>
        public bool Initialize(int applicationNumber)
        {
            return false;
        }

        public bool IsNetworkKey => false;

        public uint HardwareId => 0;

        public bool Read(out ushort data1, out ushort data2, out ushort sublicenseAmount)
        {
            data1 = 0;
            data2 = 0;
            sublicenseAmount = 0;
            return false;
        }

        public bool Write(ushort data1, ushort data2)
        {
            return false;
        }

        public void Release()
        {
        }
    }
}
