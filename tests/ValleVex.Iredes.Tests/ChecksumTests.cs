/*
 * Tests the checksum handling of IREDES files. It covers the faulty validator, which accepts the
 * CRC-32 of the text written with an empty checksum element, and the real validator, fed a
 * checksum made by IredesCheckSumUtilities. It also checks how the version and namespace are read
 * from the root element. Files come from the IredesFiles helpers, and IredesFileInfoReader turns
 * each path into the info that both validators take.
 */
using ValleVex.Iredes.Services.ImportUtils;
using ValleVex.Iredes.Services.IredesValidation;

namespace ValleVex.Iredes.Tests
{
    public class ChecksumTests : IredesFiles
    {
        /// <summary>
        /// A minimal quality-log body: the log header and an empty PositionQuality. No hole data is
        /// needed, since these tests check only checksums and versions.
        /// </summary>
        private static readonly string Body = LogHeader() + "<PositionQuality />";

        private static IredesFileInfo Info(string path) => new IredesFileInfoReader().GetIRedesVersion(path);

        [Theory]
        [InlineData("V 1.0")]
        [InlineData("V 1.2")]
        public void FaultyValidatorAcceptsTheChecksumOfTheTextWithAnEmptyChecksumElement(string version)
        {
            // Write fills the empty element with the CRC of the text as built, in decimal for V
            // 1.0 and in hex for V 1.2, so both number formats are covered.
            var path = Write(Folder(), "q.xml", Xml("DRPQual", Body, version));

            Assert.True(new FaultyIredesChecksumValidator(Files).Validate(Info(path)).IsValid);
        }

        [Theory]
        [InlineData("<IR:ChkSum>0BADC0DE</IR:ChkSum>", "Actual [0BADC0DE]")]
        [InlineData("<IR:ChkSum>G00D</IR:ChkSum>", "Actual [Checksum could not be parsed from DIM/MSD]")]
        [InlineData("", "Actual [Checksum is missing from DIM/MSD]")]
        public void FaultyValidatorRejectsAWrongOrMissingChecksum(string checksumElement, string message)
        {
            var path = Path.Combine(Folder(), "q.xml");
            // The file is written directly, not through Write, so the element keeps the given
            // content. The empty string removes the checksum element altogether.
            File.WriteAllText(path, Xml("DRPQual", Body).Replace(EmptyChecksum, checksumElement));

            var result = new FaultyIredesChecksumValidator(Files).Validate(Info(path));

            Assert.False(result.IsValid);
            Assert.Contains(message, result.ErrorMessage);
        }

        [Fact]
        public void ChecksumIsTheStandardCrc32()
        {
            // 0xCBF43926 is the well-known CRC-32 check value for the ASCII digits 1 to 9.
            Assert.Equal(0xCBF43926u, new IredesCheckSumUtilities().GenerateCheckSumFromXml("123456789"));
        }

        [Theory]
        [InlineData("V 1.0", "D")]
        [InlineData("V 1.2", "X8")]
        public void RegeneratedChecksumPassesAndATamperedFileFails(string version, string format)
        {
            var utilities = new IredesCheckSumUtilities();
            // Format D gives the plain decimal used for V 1.0, and X8 gives eight upper-case hex
            // digits for V 1.2.
            var stale = Xml("DRPQual", Body, version).Replace(EmptyChecksum, "<IR:ChkSum>12345</IR:ChkSum>");
            // The stale 12345 is still in the text the new checksum is computed from, and the test
            // expects the validator to accept the result all the same.
            var xml = utilities.ReplaceOldCheckSumWithNewCheckSum(stale, utilities.GenerateCheckSumFromXml(stale).ToString(format));
            var folder = Folder();
            var path = Path.Combine(folder, "q.xml");
            File.WriteAllText(path, xml);
            var tampered = Path.Combine(folder, "tampered.xml");
            // R1 occurs in the ReportId from LogHeader, so changing it to R2 leaves the stored
            // checksum out of date.
            File.WriteAllText(tampered, xml.Replace("R1", "R2"));

            var validator = new IredesChecksumValidator(Files);

            Assert.True(validator.Validate(Info(path)).IsValid);
            var result = validator.Validate(Info(tampered));
            Assert.False(result.IsValid);
            Assert.StartsWith("ERROR: Invalid checksum", result.ErrorMessage);
        }

        [Theory]
        [InlineData("IRVersion=\"V 1.2AC\"", "IREDES 1.2AC")]
        [InlineData("IRVersion=\"V 1.2\"", "IREDES 1.2")]
        [InlineData("", "IREDES 1.0")]
        public void VersionIsReadFromTheRootElement(string attribute, string version)
        {
            var path = Path.Combine(Folder(), "q.xml");
            // The child ReportId carries V 1.2, yet with no attribute on the root the expected
            // version is 1.0, so only the root attribute counts.
            File.WriteAllText(path, $"<DRPQual {attribute} xmlns=\"http://www.iredes.org/xml/DrillRig\"><ReportId IRVersion=\"V 1.2\" /></DRPQual>");

            var info = Info(path);

            // The expected namespace is the root's default namespace.
            Assert.Equal((version, "http://www.iredes.org/xml/DrillRig"), (info.IredesVersion.IredesString, info.NameSpace));
        }
    }
}
