namespace ValleVex.Licensing.ApplicationLicenses.RockeyLicense.AcRockey
{
    /// <summary>
    /// The result of a Rockey call.
    /// </summary>
    public struct RockeyErrorCode
    {
        public RockeyErrorCode(Ry4ErrCode errorCode)
        {
            ErrorCode = errorCode;
        }

        public Ry4ErrCode ErrorCode { get; }

        public bool Success => ErrorCode == Ry4ErrCode.ERR_SUCCESS;
    }
}
