/*
 * Feeds hand-built Boomer quality logs and MWD files to their parsers from in-memory ASCII streams
 * and checks the values they read out. A table of broken inputs then checks the exact exception
 * type each one raises. QualityLog holds one round with a single hole under [BOOM2]. ParseMwd
 * wraps the given sample rows in a fixed header and an optional [EXTRA INFO] block, so each case
 * only spells out the part it varies.
 */
using System.Text;
using Garvobex.Um.Core.Parsers.Mwd.Boomer;
using Garvobex.Um.Core.Parsers.QualityLog.Boomer;
using ValleVex;

namespace Garvobex.Um.Core.Tests
{
    public class BoomerParserTests
    {
        /// <summary>
        /// The [ROUNDDATA] lines come in a fixed order: plan, tunnel and laser file, section, start
        /// and end time, rig serial and holes missed. The section is stored times 1000, as the MWD
        /// header's label says, so 12500 reads as 12.5.
        /// </summary>
        internal const string QualityLog =
            "ROUND LOG\nRCS 1.9\n[ROUNDDATA]\nplan.drp\ntunnel.tun\nlaser.las\n12500\n2021-03-04 08:00:00\n2021-03-04 09:00:00\nAB12\n2\nskipped\n\n" +
            "[BOOM2]\nNo X Y Z\n1 26000 27000 0 0 0 4000 9 0 120 250 1 1 4000 0 2021-03-04 08:10:00 2\n" +
            "Transform [1 0 0 0 1 0 0 0 1 10 20 30]\n";

        [Fact]
        public void Parses_a_quality_log()
        {
            // Only the file name of the path is kept, so "/logs/r.log" gives LogFilename "r.log".
            var log = BoomerQualityLogParser.Parse("/logs/r.log", new MemoryStream(Encoding.ASCII.GetBytes(QualityLog)));

            Assert.Equal(("RCS 1.9", "plan.drp", "tunnel.tun", "laser.las", 12.5), (log.RcsVersion, log.DrillPlanFilename, log.TunnelFilename, log.LaserFilename, log.SectionNumber));
            Assert.Equal(("AB12", 2, new DateTime(2021, 3, 4, 9, 0, 0), "r.log"), (log.RigSerial, log.HolesMissed, log.EndLogDate, log.LogFilename));
            // The Y axis of the logged transform is flipped.
            Assert.Equal((10d, -20d, 30d), (log.NavigationData.TranslationVector.X, log.NavigationData.TranslationVector.Y, log.NavigationData.TranslationVector.Z));
            // The Transform line after the hole rows is what makes ExtraInfo present.
            Assert.True(log.ExtraInfo.HasValue());

            // The single row under [BOOM2] must give exactly one hole, and that hole gets
            // BoomIndex 1.
            var hole = Assert.Single(log.Holes);
            Assert.Equal(("1", 1, 1d, 2d, HoleType.Contour, BitType.Button), (hole.HoleId, hole.BoomIndex, hole.StartPoint.X, hole.StartPoint.Y, hole.HoleType, hole.BitType));
            Assert.Equal((120, 2.5, HoleStatus.Success, true, AutoType.Manual, 2), (hole.Drilltime, hole.PenetrationRate, hole.HoleStatus, hole.ReqDepth, hole.AutoType, hole.NumberOfStops));
            // The hole's length is compared to 9 decimal places and matches its planned depth of
            // 4.
            Assert.Equal(4, (hole.EndPoint - hole.StartPoint).Length, 9);
            Assert.Equal(4, hole.PlannedDepth);
            Assert.Equal(new DateTime(2021, 3, 4, 8, 10, 0), hole.HoleEndDate);

            // Version 1.10 is after 1.8, so its section line is read too.
            var newerLog = BoomerQualityLogParser.Parse("/logs/r.log", new MemoryStream(Encoding.ASCII.GetBytes(QualityLog.Replace("RCS 1.9", "RCS 1.10"))));
            // A plain string compare would put "1.10" before "1.8", so the version has to be
            // compared by its parts.
            Assert.Equal((12.5, "AB12"), (newerLog.SectionNumber, newerLog.RigSerial));
        }

        /// <summary>
        /// The header is a run of label lines, each followed by its value. The default tail adds
        /// navigation data, and passing "" leaves the file ending at the last sample row.
        /// </summary>
        private static BoomerMwdLog ParseMwd(string rows, string extraInfo = "[EXTRA INFO]\nTransform [1 0 0 0 1 0 0 0 1 10 20 30]\n") =>
            BoomerMwdFileLogParser.ParseFromStream(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(
                "RCS 1.9\nHole number\nH7\nDate and time at rockcontact\n2021-03-04 08:00:00\nBoom\n2\nX Y Z\n1000\t2000\t3000\n" +
                "Lookout\n10\t20\t0.05\nSection number * 1000\n12500\nTunnel\nT1\nHole type\n9\nRig serial number\nAB12\n" +
                "[MWD DATA]\nDepth PenRate PercPress FeedPress DampPress RotSpeed RotPress WaterFlow WaterPress Time\n" + rows +
                extraInfo))), "H7.mwd");

        [Fact]
        public void Parses_an_mwd_file()
        {
            // The second row separates with a tab as well as spaces, and both must parse.
            var log = ParseMwd("100 1 2 3 4 5 6 7 8 08:00:01\n200\t1.5 2 3 4 5 6 7 8 08:00:02\n");

            var header = log.Header;
            Assert.Equal(("H7", 2, "T1", 9, "AB12", 12.5), (header.HoleId, header.BoomNumber, header.TunnelName, header.HoleTypeId, header.RigSerial, header.SectionNumber));
            // The header values are scaled on reading: X Y Z of 1000 2000 3000 become 1, 2, 3, and
            // a lookout of 10 and 20 becomes 1 and 2.
            Assert.Equal((1d, 2d, 3d, 1d, 2d, 0.05.ToJust()), (header.StartPoint.X, header.StartPoint.Y, header.StartPoint.Z, header.LookoutDegrees, header.LookoutDirectionDegrees, header.SampleDistance));
            // A last depth of 200 gives 0.2 m. The last time stamp joins the header's date to the
            // last row's time, 08:00:02.
            Assert.Equal((2, 0.2, new DateTime(2021, 3, 4, 8, 0, 2)), (log.MwdData.Samples.Count, log.MwdData.DepthInMeter, log.MwdData.LastDateTime));
            Assert.Equal((1.5, 8d), (log.MwdData.Samples[1].PenetrationRateInDecimeterPerMinute, log.MwdData.Samples[1].WaterPressureInBar));
            // As in the quality log, the transform's Y of 20 is read as -20.
            Assert.Equal(-20d, log.ExtraInfo.ValueOrDefault().NavigationData.TranslationVector.Y);

            // Without [EXTRA INFO] the file ends with its last sample, which still counts.
            var withoutExtraInfo = ParseMwd("100 1 2 3 4 5 6 7 8 08:00:01\n200\t1.5 2 3 4 5 6 7 8 08:00:02", "");
            Assert.Equal((2, 0.2, false), (withoutExtraInfo.MwdData.Samples.Count, withoutExtraInfo.MwdData.DepthInMeter, withoutExtraInfo.ExtraInfo.HasValue()));
        }

        /// <summary>
        /// Each case gives a label for the failure message, the exact exception type and the parse
        /// to run. "1OO" uses letters, the short row has nine values instead of ten, and "BOOM"
        /// lacks its brackets.
        /// </summary>
        public static TheoryData<string, Type, Action> Faults => new()
        {
            { "depth not rising", typeof(InvalidHoleDepthException), () => ParseMwd("200 1 2 3 4 5 6 7 8 08:00:01\n100 1 2 3 4 5 6 7 8 08:00:02\n") },
            { "short row", typeof(InvalidMwdSampleException), () => ParseMwd("100 1 2 3 4 5 6 7 08:00:01\n") },
            { "bad number", typeof(FormatException), () => ParseMwd("1OO 1 2 3 4 5 6 7 8 08:00:01\n") },
            { "no boom data", typeof(ApplicationException), () => BoomerQualityLogParser.Parse("r.log", new MemoryStream(Encoding.ASCII.GetBytes(QualityLog.Replace("[BOOM2]", "BOOM")))) },
            { "unknown hole type", typeof(Exception), () => BoomerQualityLogParser.Parse("r.log", new MemoryStream(Encoding.ASCII.GetBytes(QualityLog.Replace(" 4000 9 ", " 4000 99 ")))) },
        };

        [Theory]
        [MemberData(nameof(Faults))]
        public void Rejects_faulty_files(string fault, Type exception, Action parse)
        {
            var thrown = Record.Exception(parse);
            // The type must match exactly, so a subclass fails the case. If nothing is thrown,
            // thrown is null and the message shows the fault's label.
            Assert.True(thrown?.GetType() == exception, $"{fault}: {thrown}");
        }
    }
}
