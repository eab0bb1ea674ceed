namespace ValleVex.Iredes.Services.ImportUtils
{
    using System;
    using ValleVex.Iredes.Properties;

    /// <summary>
    /// Supported IREDES versions, with the values that each version writes into version-related
    /// attributes.
    /// </summary>
    [Serializable]
    public class IredesVersionEnum : SuperEnumIredesLegacyFileFormatBase<IredesVersionEnum>
    {
        /// <summary>
        /// H
        /// Header row, starts with character ‘H’.
        /// 
        /// I
        /// Identification row, starts with character ‘I’.
        /// 
        /// RpbSrs
        /// Should be represented as decimal. Originally it was a hexadecimal value, no longer used in Version 1.2 AC.
        /// 
        /// Pg
        /// No longer used in Version 1.2 AC.
        /// 
        /// DF
        /// Destination database, constant. AC file. Number of elements R5, R6, R7, R8.
        /// 
        /// BF
        /// No longer used in version 1.2 AC.
        /// 
        /// SF
        /// No longer used in Version 1.2 AC.
        /// 
        /// Hypersoft fields
        /// All fields defined starts with the character ’u’. The fields can be in any order. No data fields starts with a ‘u’. The length of
        /// the fields is not defined.
        /// </summary>
        public static readonly IredesVersionEnum DPC = new IredesVersionEnum(new Guid("2D44E67E-D048-4D64-AF0B-3BA0F974B2DC"), -1, "DPC", "DPC (" + Resources.FOR_RCS2 + ")", "", "", "", "");

        /// <summary>
        /// A legacy format id of 0; DPC uses -1.
        /// </summary>
        public static readonly IredesVersionEnum _1_0 = new IredesVersionEnum(new Guid("AC7C3ABA-9FB5-4E54-8EBB-566C915DEC62"), 0, "IREDES 1.0", "IREDES 1.0", "V 1.0", "V 1.0", "V 1.0", "V 1.0");

        public static readonly IredesVersionEnum _1_2 = new IredesVersionEnum(new Guid("309F1445-C472-4C2D-96D6-142A7A17426D"), 1, "IREDES 1.2", "IREDES 1.2", "V 1.2", "V 1.2", "V 1.2", "V 1.2");

        /// <summary>
        /// 1.2AC declares downward compatibility with "V 1.2" in IrDownwCompat, unlike the other
        /// versions.
        /// </summary>
        public static readonly IredesVersionEnum _1_2AC = new IredesVersionEnum(new Guid("95C266BB-013E-49EF-A568-25FA61C855BA"), 2, "IREDES 1.2AC", "IREDES 1.2AC", "V 1.2AC", "V 1.2", "V 1.2AC", "V 1.2AC");

        // ReSharper disable once TooManyDependencies
        IredesVersionEnum(Guid id, int legacyFileFormatId, string iredesString, string displayName, string irVersion,
            string irDownwCompat, string drpPQualDownwCompat, string drpQualVersion) : base(id, displayName, legacyFileFormatId, iredesString)
        {
            IrVersion = irVersion;
            IrDownwCompat = irDownwCompat;
            DrpPQualDownwCompat = drpPQualDownwCompat;
            DrpQualVersion = drpQualVersion;
        }

        public string IrVersion { get; private set; }
        public string IrDownwCompat { get; private set; }
        public string DrpPQualDownwCompat { get; private set; }
        public string DrpQualVersion { get; private set; }
    }
}
