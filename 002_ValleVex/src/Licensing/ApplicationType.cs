namespace ValleVex.Licensing
{
    /// <summary>
    /// The applications a licence can be for; the number is stored in licences.
    /// </summary>
    public enum ApplicationType
    {
        Undefined,
        GroutManager,
        TunnelManager,
        OreManagerLite,
        RocManager,
        TunnelManagerLite,
        RcsTrainer,
        Rcs3AccessControlManager,
        CareForMining,
        DiarotWize,
        BppLight,
        CBT,
        AcProMaint,
        ServiceTools
    }
}
