/*
 * Checks the four IREDES XML parsers (quality log, drill plan, MWD log and grout log) against
 * small documents assembled from string helpers. Each fixture uses the shared namespaces and
 * header, is turned into a UTF-8 stream and parsed. The tests then assert how raw fields are
 * trimmed, scaled, re-indexed or mapped to enums. A table of broken inputs pins the exact
 * exception type each parser throws.
 */
using System.Text;
using Garvobex.Um.Core.Parsers.DrillPlan;
using Garvobex.Um.Core.Parsers.Mwd.Iredes;
using Garvobex.Um.Core.Parsers.Mwg;
using Garvobex.Um.Core.Parsers.QualityLog.Iredes;
using ValleVex;

namespace Garvobex.Um.Core.Tests
{
    public class IredesParserTests
    {
        /// <summary>
        /// Default namespace plus the IR prefix; every fixture root carries both, so unprefixed
        /// elements and IR: elements resolve as the parsers expect.
        /// </summary>
        private const string Ns = "xmlns='http://www.iredes.org/xml/DrillRig' xmlns:IR='http://www.iredes.org/xml'";

        /// <summary>
        /// The equipment argument is spliced inside EquipmentInfo after the manufacturer, so each
        /// fixture picks its own rig type, system version and serial; the log start and end times
        /// follow the header.
        /// </summary>
        private static string Head(string version, string equipment) =>
            $"<IR:GenHead><IR:FileCreateDate>2021-03-04T10:00:00</IR:FileCreateDate><IR:IRversion>{version}</IR:IRversion>" +
            $"<IR:EquipmentInfo><IR:EqpManufact>M</IR:EqpManufact>{equipment}</IR:EquipmentInfo></IR:GenHead>" +
            "<IR:StartLogTime>2021-03-04T08:00:00</IR:StartLogTime><IR:EndLogTime>2021-03-04T09:30:00</IR:EndLogTime>";

        /// <summary>
        /// Hole points are unprefixed StartPoint/EndPoint elements, while line-table points need
        /// the IR: prefix, which is what the optional prefix supplies.
        /// </summary>
        private static string Point(string tag, double x, double y, double z, string prefix = "") =>
            $"<{prefix}{tag}><IR:PointX>{x}</IR:PointX><IR:PointY>{y}</IR:PointY><IR:PointZ>{z}</IR:PointZ></{prefix}{tag}>";

        /// <summary>
        /// One column of an IR:TMatrix; a matrix is written as four columns, three of rotation
        /// followed by the translation.
        /// </summary>
        private static string Col(double x, double y, double z) => $"<IR:Col><IR:x>{x}</IR:x><IR:y>{y}</IR:y><IR:z>{z}</IR:z></IR:Col>";

        /// <summary>
        /// Internal so other test classes can build streams the same way.
        /// </summary>
        internal static MemoryStream Stream(string text) => new MemoryStream(Encoding.UTF8.GetBytes(text));

        /// <summary>
        /// One-hole quality log. ReportId is padded with spaces and must come out trimmed, and
        /// 12500 also yields section 12.5, i.e. divided by 1000. BoomId 2 becomes boom index 1, the
        /// unknown bit type Weird falls back to Others, and AvgPenetr 1.5 is expected as 90.
        /// </summary>
        internal static readonly string QualityLog =
            $"<DRPQual {Ns}>" + Head("V 1.0", "<IR:EqpType>Boomer</IR:EqpType><IR:EqpSysVer>RCS 5.2</IR:EqpSysVer><IR:EqpSerNo>AB 12</IR:EqpSerNo>") +
            "<IR:ReportId> 12500 </IR:ReportId><IR:PlanIdRef>P7</IR:PlanIdRef>" +
            "<ReferenceData><LaserRef>L1</LaserRef><TunLineRef>T1</TunLineRef></ReferenceData>" +
            $"<PositionQuality><SetUpType>Laser</SetUpType><Coordsystem><IR:TMatrix>{Col(1, 0, 0)}{Col(0, 1, 0)}{Col(0, 0, 1)}{Col(10, 20, 30)}</IR:TMatrix></Coordsystem></PositionQuality>" +
            "<DrillQuality><HoleQualityData><Hole><HoleId>1</HoleId>" + Point("StartPoint", 1, 2, 0) + Point("EndPoint", 1, 2, 4) +
            "<HoleName>H1</HoleName><TypeOfHole>contour</TypeOfHole><DrBitType>Weird</DrBitType><DrillBitDia>45</DrillBitDia></Hole>" +
            "<BoomId>2</BoomId><HoleTimingData><TimePerc>PT0H1M30S</TimePerc><TimeDrill>2021-03-04T00:02:00</TimeDrill></HoleTimingData>" +
            "<AutoMode><PosMode>0</PosMode><AnchoringMode>0</AnchoringMode><CollaringMode>1</CollaringMode><DrillMode>true</DrillMode><ActivationMode>0</ActivationMode></AutoMode>" +
            "<AvgPenetr>1.5</AvgPenetr><Hstatus>drilled</Hstatus><NumStops>3</NumStops></HoleQualityData></DrillQuality></DRPQual>";

        [Fact]
        public void Parses_a_quality_log_into_a_round()
        {
            // Only the file name of the path is kept as LogFilename.
            var log = IredesQualityLogParser.Parse("/logs/q.xml", Stream(QualityLog));

            // SectionNumber 12.5 is report id 12500 divided by 1000, and the rig family comes from
            // the EqpType value.
            Assert.Equal(("12500", 12.5, "RCS 5.2", "AB 12", RigFamily.Boomer), (log.ReportId, log.SectionNumber, log.RcsVersion, log.RigSerial, log.RigFamily));
            // Tunnel and laser file names come from ReferenceData, and the plan reference comes
            // from PlanIdRef.
            Assert.Equal(("T1", "L1", "P7", "Laser", "q.xml"), (log.TunnelFilename, log.LaserFilename, log.DrillPlanIdRef, log.SetupType, log.LogFilename));
            // The file's second and third rotation columns are swapped.
            Assert.Equal((1d, 1d, 1d, 30d), (log.NavigationData.RotationMatrix[0, 0], log.NavigationData.RotationMatrix[1, 2], log.NavigationData.RotationMatrix[2, 1], log.NavigationData.TranslationVector.Z));

            var hole = Assert.Single(log.Holes);
            Assert.Equal(("1", "H1", HoleType.Contour, BitType.Others, 45d, 1), (hole.HoleId, hole.HoleName, hole.HoleType, hole.BitType, hole.DrillBitDiameter, hole.BoomIndex));
            // PT0H1M30S is 90 seconds, and the drill time 00:02:00 is taken as 120. Collaring mode
            // 1 with drill mode true maps to one-hole auto, and "drilled" maps to success.
            Assert.Equal((90, 120, 90d, HoleStatus.Success, AutoType.OneHoleAuto, 3), (hole.PercussionTime, hole.DrillTime, hole.PenetrationRate, hole.HoleStatus, hole.AutoType, hole.NumberOfStops));
            // The end point keeps the file's coordinates; the (10, 20, 30) translation is not
            // applied to holes.
            Assert.Equal((1d, 2d, 4d), (hole.EndPoint.X, hole.EndPoint.Y, hole.EndPoint.Z));
            // A duration may leave out its hours.
            Assert.Equal(90, Assert.Single(IredesQualityLogParser.Parse("/logs/q.xml", Stream(QualityLog.Replace("PT0H1M30S", "PT1M30S"))).Holes).PercussionTime);
        }

        [Fact]
        public void Parses_a_drill_plan()
        {
            // Signature and PlanId carry padding and are expected trimmed. The second hole has an
            // unknown type and no MwdOn, and the line segment has inverted radius -0.25.
            var xml = $"<DRPPlan {Ns}><IR:GenHead><IR:FileCreateDate>2021-03-04T10:00:00</IR:FileCreateDate><IR:IRversion>V 1.0</IR:IRversion>" +
                      "<IR:EquipmentInfo><IR:EqpManufact>M</IR:EqpManufact><IR:EqpType>SIMBA</IR:EqpType></IR:EquipmentInfo>" +
                      "<IR:ProjectInfo><IR:Signature> Ann </IR:Signature></IR:ProjectInfo></IR:GenHead>" +
                      "<IR:PlanId> Plan 1 </IR:PlanId><DRPLrefData><TunLineRef>T1</TunLineRef></DRPLrefData><DrillPlan>" +
                      "<Hole><HoleId>1</HoleId>" + Point("StartPoint", 0, 0, 0) + Point("EndPoint", 0, 0, 4) +
                      "<TypeOfHole>Cut</TypeOfHole><DrBitType>Cross</DrBitType><DrillBitDia>48</DrillBitDia><RollAngle>15</RollAngle><MwdOn>true</MwdOn></Hole>" +
                      "<Hole><HoleId>2</HoleId>" + Point("StartPoint", 1, 0, 0) + Point("EndPoint", 1, 0, 4) + "<TypeOfHole>Weird</TypeOfHole></Hole>" +
                      "<BoomSeq><BoomId>1</BoomId><Sequence><SeqNum>1</SeqNum><HoleId>1</HoleId></Sequence></BoomSeq>" +
                      "<LineTable><Line>" + Point("StartPoint", 0, 0, 0, "IR:") + Point("EndPoint", 4, 0, 0, "IR:") +
                      "<IR:LineSegId>1</IR:LineSegId><IR:InvertedRadius>-0.25</IR:InvertedRadius></Line></LineTable></DrillPlan></DRPPlan>";

            var plan = IredesDrillPlanParser.Parse("/plans/p.xml", Stream(xml));

            Assert.Equal((RigFamily.Simba, "Ann".ToJust(), "Plan 1".ToJust(), "T1".ToJust()), (plan.DrillPlanInfo.RigFamily, plan.DrillPlanInfo.Planner, plan.PlanName, plan.TunnelName));
            Assert.Equal((HoleType.Cut.ToJust(), BitType.Cross.ToJust(), 48d.ToJust(), true), (plan.Holes[0].HoleType, plan.Holes[0].BitTypeId, plan.Holes[0].DiameterInMillimeter, plan.Holes[0].ActivateMwd));
            // In the quality log an unknown bit type becomes Others, but an unknown hole type here
            // yields Nothing, and a missing MwdOn reads as false.
            Assert.Equal((Maybe<HoleType>.Nothing, false), (plan.Holes[1].HoleType, plan.Holes[1].ActivateMwd));
            // Inverted radius -0.25 gives radius 1 / 0.25 = 4, and its negative sign gives
            // Clockwise false.
            Assert.Equal((4d, false), (plan.LineLinks[0].Radius, plan.LineLinks[0].Clockwise));
            // A sequence without its own roll angle takes the hole's.
            Assert.Equal((1, "1", 15d.ToJust()), (plan.SequenceLinks[0].BoomNumber, plan.SequenceLinks[0].HoleId, plan.SequenceLinks[0].RollAngle));
        }

        /// <summary>
        /// The LengthTag parameter names the depth column and is not reported as a parameter;
        /// QualityReportIdRef and SampleDistance follow the data and are read as well.
        /// </summary>
        private static string MwdLog(string version, string samples) =>
            $"<DRMWD {Ns}>" + Head(version, "<IR:EqpType>Boomer</IR:EqpType><IR:EqpSerNo>AB12</IR:EqpSerNo>") +
            "<MWDholeId>H1</MWDholeId><CompactMWDdata><MWDparams><Parameter Full='LengthTag' Unit='m'>L</Parameter>" +
            "<Parameter Full='PenetrRate' Unit='m/min'>PR</Parameter><Parameter Full='FeedPress' Unit='bar'>FP</Parameter></MWDparams>" +
            samples + "</CompactMWDdata><QualityReportIdRef>12500</QualityReportIdRef><SampleDistance>0.02</SampleDistance></DRMWD>";

        /// <summary>
        /// There are three sample layouts. V 1.0 carries time and depth as attributes and only
        /// values in the text. V 1.2 has a TiStamp element and the depth first in Val. V 1.2AC puts
        /// the time on Val. The V 1.0 values are separated by two spaces and still yield two
        /// values.
        /// </summary>
        [Theory]
        [InlineData("V 1.0", "<Samples TimeTag='2021-03-04T08:00:01' DepthTag='0.5'>1.5  20</Samples>")]
        [InlineData("V 1.2", "<Sample><TiStamp>2021-03-04T08:00:01</TiStamp><Val>0.5 1.5 20</Val></Sample>")]
        [InlineData("V 1.2AC", "<Sample><Val TimeTag='2021-03-04T08:00:01'>0.5 1.5 20</Val></Sample>")]
        public void Parses_each_iredes_mwd_version(string version, string samples)
        {
            var log = IredesMwdLogParser.Parse(Stream(MwdLog(version, samples)));

            Assert.Equal(("AB12", RigFamily.Boomer, "12500", "H1", 0.02), (log.RigSerial, log.RigFamily, log.QualityReportIdReference, log.MwdHoleId, log.SampleDistance));
            // Only two of the three declared parameters remain, because LengthTag is consumed as
            // the depth.
            Assert.Equal(new[] { "PenetrRate", "FeedPress" }, log.Parameters.Select(p => p.FullName));
            var sample = Assert.Single(log.MwdSamples);
            Assert.Equal((new DateTime(2021, 3, 4, 8, 0, 1), 0.5), (sample.TimeTag, sample.DepthTag));
            // Depth 0.5 is split off, leaving 1.5 and 20 in declaration order.
            Assert.Equal(new[] { 1.5, 20 }, sample.Values);
        }

        /// <summary>
        /// The type argument lands in TypeOfMWG, and the declared parameter names Pressure and Flow
        /// decide which sample fields the two values fill.
        /// </summary>
        private static string MwgLog(string type) =>
            $"<DRMWG {Ns}>" + Head("V 1.2", "<IR:EqpType>Boltec</IR:EqpType><IR:EqpSysVer>2.0</IR:EqpSysVer><IR:EqpSerNo>AB12</IR:EqpSerNo>") +
            "<MWGholeId>7</MWGholeId><MWGHoleName>G7</MWGHoleName><SampleDistance>5</SampleDistance><CompactMWGdata>" +
            $"<MWGHeader><Worksite>W</Worksite><Section>S1</Section><TypeOfMWG>{type}</TypeOfMWG><WCValue>0.8</WCValue><PMax>30</PMax></MWGHeader>" +
            "<MWGparams><Parameter Full='Pressure'/><Parameter Full='Flow'/></MWGparams><Impact><ToHoleId>8</ToHoleId></Impact>" +
            "<Samples TimeTag='2021-03-04T08:00:05'>12.5 3</Samples></CompactMWGdata></DRMWG>";

        [Fact]
        public void Parses_an_mwg_log()
        {
            var log = IredesMwgLogParser.Parse(Stream(MwgLog("grout")));

            // Lowercase grout still maps to GroutHoleType.Grout, and HoleId 7 is kept as text.
            Assert.Equal(("AB12", "7", "G7", "S1", GroutHoleType.Grout, 0.8), (log.EquipmentSerialNumber, log.HoleId, log.HoleName, log.Section, log.TypeOfMwg, log.WCValue));
            // PMax is present, while VMax is absent and reads as Nothing; the Impact's ToHoleId
            // gives the impacted holes.
            Assert.Equal((30.ToJust(), Maybe<int>.Nothing, "8"), (log.PMax, log.VMax, Assert.Single(log.ImpactedHoleIds)));
            var sample = Assert.Single(log.Samples);
            // 12.5 and 3 fill Pressure and Flow by declaration order; Lugeon is not declared and
            // stays Nothing.
            Assert.Equal((12.5.ToJust(), 3d.ToJust(), Maybe<double>.Nothing), (sample.Pressure, sample.Flow, sample.Lugeon));
        }

        /// <summary>
        /// Each row pairs a label, the exact exception type and the call that should throw it. An
        /// unsupported MWG type raises a plain Exception, a non-numeric sample value a
        /// FormatException, a plan root given to the quality-log parser an
        /// InvalidOperationException, and a plan without a DrillPlan element a
        /// NotSupportedException.
        /// </summary>
        public static TheoryData<string, Type, Action> Faults => new()
        {
            { "unsupported MWG type", typeof(Exception), () => IredesMwgLogParser.Parse(Stream(MwgLog("Concrete"))) },
            { "bad number", typeof(FormatException), () => IredesMwdLogParser.Parse(Stream(MwdLog("V 1.2", "<Sample><TiStamp>2021-03-04T08:00:01</TiStamp><Val>0.5 x 20</Val></Sample>"))) },
            { "wrong root", typeof(InvalidOperationException), () => IredesQualityLogParser.Parse("p.xml", Stream($"<DRPPlan {Ns}/>")) },
            { "plan without DrillPlan", typeof(NotSupportedException), () => IredesDrillPlanParser.Parse("p.xml", Stream($"<DRPPlan {Ns}>{Head("V 1.0", "")}<IR:PlanId>P</IR:PlanId></DRPPlan>")) },
        };

        [Theory]
        [MemberData(nameof(Faults))]
        public void Rejects_faulty_files(string fault, Type exception, Action parse)
        {
            // Record.Exception returns null when nothing throws, so the null-conditional below
            // turns that case into a failed assertion rather than a crash.
            var thrown = Record.Exception(parse);
            // Exact runtime types are compared, so a derived exception does not pass; the label
            // and the exception text go into the failure message.
            Assert.True(thrown?.GetType() == exception, $"{fault}: {thrown}");
        }
    }
}
