using ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey;

namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense
{
    /// <summary>
    /// A license held on a Rockey key. The two license words of an application sit at word
    /// 2 * ApplicationNumber of the key's memory, and its sublicense count in module
    /// ApplicationNumber.
    /// </summary>
    public abstract class RockeyApplicationLicenseBase : ApplicationLicense
    {
        protected RockeyApplicationLicenseBase(ApplicationType applicationType, IRockeyOperations rockeyOperations)
            : base(applicationType)
        {
            RockeyOperations = rockeyOperations;
        }

        protected IRockeyOperations RockeyOperations { get; }

        public Ry4ErrCode LastKeyErrorCode { get; protected set; }

        public override KeyType KeyType => KeyType.Rockey;

        public override uint KeyHardwareId => RockeyOperations.HardwareId;

        /// <summary>
        /// Closes any key left open; the deriving class then finds and opens a key and returns
        /// whether it did.
        /// </summary>
        public override bool Initialize()
        {
            Close();
            LastKeyErrorCode = Ry4ErrCode.ERR_SUCCESS;
            return false;
        }

        /// <summary>
        /// Closes the current key and moves on to the next attached key (the next key of the
        /// license server for a network Rockey); the next Initialize opens that key.
        /// </summary>
        public bool HasAnotherKey(bool network)
        {
            return RockeyOperations.MoveToNextKey();
        }

        public override void ReadLicenseData()
        {
            var words = new ushort[2];
            ThrowOnError(RockeyOperations.ReadWords(2 * ApplicationNumber, words), "Rockey error in RY_READ");
            ThrowOnError(RockeyOperations.ReadModule(ApplicationNumber, out var sublicenseAmount), "Rockey error in RY_READ_MODULE");
            SetData(words[0], words[1], sublicenseAmount);
        }

        public override void WriteData(SublicenseWriteMode sublicenseWriteMode)
        {
            var words = new[] { MostSignificantBits, LeastSignificantBits };
            ThrowOnError(RockeyOperations.WriteWords(2 * ApplicationNumber, words), "Rockey error in RY_WRITE");
            if (sublicenseWriteMode == SublicenseWriteMode.Include)
            {
                SetModuleAmount(ApplicationNumber, SublicenseAmount, true);
            }
        }

        public void SetModuleAmount(int module, int amount, bool canBeDecreased)
        {
            ThrowOnError(RockeyOperations.WriteModule(module, (ushort)amount, canBeDecreased), "Rockey error in RY_WRITE_MODULE");
        }

        public override void Close()
        {
            RockeyOperations.CloseKey();
            IsInitialized = false;
        }

        private static void ThrowOnError(RockeyErrorCode error, string message)
        {
            if (!error.Success)
            {
                throw new LicenseException(message, (uint)error.ErrorCode);
            }
        }
    }
}
