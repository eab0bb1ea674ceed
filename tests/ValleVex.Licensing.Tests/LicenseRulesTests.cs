/*
 * Checks licensing rules that need no hardware. It covers reading trial runs and option values
 * from the two 16-bit words of a LicenseBitVector, how option 0 of an offline license yields its
 * status, the spending of trial runs, and the single option granted by the demo license.
 */
using ValleVex.Licensing;
using ValleVex.Licensing.ApplicationLicenses;

namespace ValleVex.Licensing.Tests
{
    public class LicenseRulesTests
    {
        [Fact]
        public void BitVector_ReadsTheCommentsExample()
        {
            // From the LicenseBitVector comment: data1 = 0x0001, data2 = 0x0005 give trial runs 5 and option 7 = 1.
            var vector = new LicenseBitVector(0x0001, 0x0005);
            Assert.Equal(5, vector.TrialRunsLeft);
            Assert.Equal(1, vector.GetOptionValue(7));

            Assert.Equal(3, new LicenseBitVector(0xC123, 0xFFFF).GetOptionValue(0));
        }

        [Fact]
        public void BitVector_TrialRunsStayInTheirTenBits()
        {
            var vector = new LicenseBitVector(0, 0);
            // 1031 is 1024 + 7. The ten-bit field keeps 7, and option 10 stays 0, so the overflow
            // does not reach it.
            vector.TrialRunsLeft = 1024 + 7;
            Assert.Equal(7, vector.TrialRunsLeft);
            Assert.Equal(0, vector.GetOptionValue(10));
        }

        /// <summary>
        /// 0x8000 gives a trial with 3 runs but an expired trial with 0, so the run count decides
        /// between the two. 0x4000 gives no license even with runs left.
        /// </summary>
        [Theory]
        [InlineData(0xC000, 0, LicenseCheckStatus.Ok)]
        [InlineData(0x8000, 3, LicenseCheckStatus.TrialLicense)]
        [InlineData(0x8000, 0, LicenseCheckStatus.TrialLicenseExpired)]
        [InlineData(0x4000, 3, LicenseCheckStatus.NoLicense)]
        public void OptionZero_GivesTheStatus(int data1, int trialRuns, LicenseCheckStatus expected)
        {
            var license = new OfflineApplicationLicense((ushort)data1, (ushort)trialRuns, 0);
            Assert.Equal(expected, license.GetLicenseStatus(0));
        }

        [Fact]
        public void Trial_SpendsOneRunOnce_AndStaysValidOnItsLastRun()
        {
            // With one run left, the first decrement takes it to 0 and the second leaves it there.
            // The trial still counts as valid at 0.
            var license = new OfflineApplicationLicense(0x8000, 1, 0);
            license.DecrementTrialRunsLeft();
            license.DecrementTrialRunsLeft();
            Assert.Equal(0, license.TrialRunsLeft);
            Assert.True(license.HasValidTrialLicense(0));
        }

        [Fact]
        public void DemoLicense_GrantsOnlyTheApplicationOption_AfterActivate()
        {
            var demo = new DemoApplicationLicense();
            // Before Activate the demo grants nothing. After it, option 0 is unrestricted but
            // option 1 is not.
            Assert.False(demo.HasUnrestrictedLicense(0));
            demo.Activate();
            Assert.True(demo.HasUnrestrictedLicense(0));
            Assert.False(demo.HasUnrestrictedLicense(1));
        }
    }
}
