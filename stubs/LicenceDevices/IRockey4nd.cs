// Stand-in for a device: the calls the licence code makes on a Rockey dongle, local or network.
namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    public interface IRockey4nd
    {
        /// <summary>Looks for the attached key at keyIndex (0 is the first).</summary>
        Ry4ErrCode Find(int keyIndex, out uint hardwareId);

        Ry4ErrCode Open(int keyIndex, out ushort handle);

        Ry4ErrCode Close(ushort handle);

        /// <summary>Reads words of the key's user memory, from the given word offset.</summary>
        Ry4ErrCode Read(ushort handle, int wordOffset, ushort[] words);

        Ry4ErrCode Write(ushort handle, int wordOffset, ushort[] words);

        Ry4ErrCode ReadModule(ushort handle, int module, out ushort value);

        Ry4ErrCode WriteModule(ushort handle, int module, ushort value, bool canBeDecreased);
    }
}
