using ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey;

namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense
{
    /// <summary>
    /// Finds, opens, reads and writes one Rockey key at a time.
    /// </summary>
    public interface IRockeyOperations
    {
        /// <summary>
        /// With first set, looks for the key at the current position; otherwise for the key after
        /// the one found last. Found keys are numbered from 0 for OpenKey.
        /// </summary>
        RockeyErrorCode FindNextKey(bool first);

        RockeyErrorCode OpenKey(int index);

        /// <summary>
        /// Moves the current position past the current key; false when no key follows.
        /// </summary>
        bool MoveToNextKey();

        RockeyErrorCode CloseKey();

        uint HardwareId { get; }

        RockeyErrorCode ReadWords(int wordOffset, ushort[] words);

        RockeyErrorCode WriteWords(int wordOffset, ushort[] words);

        RockeyErrorCode ReadModule(int module, out ushort value);

        RockeyErrorCode WriteModule(int module, ushort value, bool canBeDecreased);
    }
}
