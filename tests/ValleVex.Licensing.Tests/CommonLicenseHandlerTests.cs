/*
 * Tests the common license handler and the license settings view model. Before any test runs, the
 * module initializer points the per-user data folder at a new temp folder. One test turns on every
 * license source, lets each fail, and checks that Initialize succeeds only when the demo license
 * was activated beforehand. Another checks that the server name is validated only while the
 * license server is in use.
 */
using System.IO;
using System.Runtime.CompilerServices;
using ValleVex.Licensing;
using ValleVex.Licensing.ApplicationLicenses;
using ValleVex.Licensing.LicenseFailure;
using ValleVex.Licensing.LicenseSettings;
using ValleVex.Logging;
using ValleVex.Threading;

namespace ValleVex.Licensing.Tests
{
    // The saved settings and the offline license's isolated storage live in the per-user data
    // folder, which .NET on Linux takes from XDG_DATA_HOME: a fresh one per test run.
    internal static class PerUserDataFolder
    {
        /// <summary>
        /// A module initializer runs once, when the assembly loads and before its other code, so
        /// the variable is set before any settings or isolated storage are touched.
        /// </summary>
        [ModuleInitializer]
        internal static void PointAtATempFolder()
        {
            var folder = Directory.CreateTempSubdirectory("licensing").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            // The folder lasts for the whole test run and is removed when the process exits.
            AppDomain.CurrentDomain.ProcessExit += (_, _) => Directory.Delete(folder, true);
        }
    }

    public class CommonLicenseHandlerTests
    {
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void Initialize_RefusesWhenEverySourceFails_UnlessTheDemoIsActivated(bool activateDemo, bool expected)
        {
            // A temp Rockey ini with one SearchList entry, deleted in the finally block.
            var ini = Path.GetTempFileName();
            File.WriteAllText(ini, "SearchList=licenceserver\n");
            var demo = new DemoApplicationLicense();
            // Calling Activate is the only difference between the two cases.
            if (activateDemo)
            {
                demo.Activate();
            }
            var settings = new CommonLicenseHandlerSettings
            {
                UseLocalRockeyLicense = true,
                UseLocalSentinelLicense = true,
                UseNetworkRockeyLicense = true,
                UseOfflineLicense = true,
                UseDemoLicense = true,
                RockeyIniFilePath = ini,
            };
            // Set only after the initializer has assigned RockeyIniFilePath, and reset in finally
            // before the ini file is deleted.
            settings.UseLicenseServer = true;
            var handler = new CommonLicenseHandler(new NullLogger()) { Settings = settings, DemoApplicationLicense = demo };
            handler.SetLicenseFailureDialogSettings(new LicenseFailureDialogSettings { ShowDemoButton = true, ShowServerButton = true });

            try
            {
                // The failure dialog goes through the invoke handler; one that runs nothing leaves it at Cancel.
                Assert.Equal(expected, handler.Initialize(new IgnoreInvokeHandler(), ApplicationType.TunnelManager));
            }
            finally
            {
                settings.UseLicenseServer = false;
                File.Delete(ini);
            }
        }

        [Fact]
        public void LicenseSettings_ServerIsCheckedOnlyWhileTheServerIsUsed()
        {
            var viewModel = new LicenseSettingsViewModel { UseLicenseServer = true, LicenseServer = "not a host" };
            // The indexer gives the error text for the named property; a non-null value means the
            // server name was rejected.
            Assert.NotNull(viewModel[nameof(viewModel.LicenseServer)]);
            Assert.False(viewModel.IsValid);

            // Turning the server off makes the view model valid again, even though the name is
            // unchanged.
            viewModel.UseLicenseServer = false;
            Assert.True(viewModel.IsValid);

            viewModel.UseLicenseServer = true;
            // A plain host name passes once the server is in use again.
            viewModel.LicenseServer = "licserver.local";
            Assert.True(viewModel.IsValid);
        }
    }
}
