namespace ValleVex.Licensing.ApplicationLicenses
{
    /// <summary>
    /// A license that holds only after Activate, such as the demo license.
    /// </summary>
    public interface IActivateableApplicationLicense : IApplicationLicense
    {
        void Activate();
    }
}
