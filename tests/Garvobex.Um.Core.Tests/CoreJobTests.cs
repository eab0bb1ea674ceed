/*
 * Tests parts of the core library with data built in code: type detection by extension or XML
 * root, and a binary profiler log and a Pxy text file. It also covers MWD slicing at a tunnel
 * section, section ranges, serializer round trips, bolt-hole projection, IREDES plan ids and
 * tunnel lines from LandXML. IredesParserTests.Stream turns strings into streams for the
 * stream-based readers.
 */
using System.Text;
using System.Xml;
using Garvobex.Um.Core.Mwd;
using Garvobex.Um.Core.Parsers.Profile.Welneno;
using ValleVex;
using ValleVex.ManagerUtils;
using ValleVex.Mathematics.Geometry.Primitives;

namespace Garvobex.Um.Core.Tests
{
    public class CoreJobTests
    {
        /// <summary>
        /// LOG, mwd and lg5 files are typed by extension alone, so their content is empty. An xml
        /// file is typed by its root element, whatever declaration, comment or namespace comes
        /// first. Unknown roots, non-XML and no extension give Unrecognized.
        /// </summary>
        [Theory]
        [InlineData("r.LOG", "", LogFileType.BoomerQualityLog)]
        [InlineData("h.mwd", "", LogFileType.BoomerMwdLog)]
        [InlineData("p.lg5", "", LogFileType.WelnenoProfileLog)]
        [InlineData("q.xml", "<?xml version='1.0'?><!-- c --><DRPQual xmlns='http://www.iredes.org/xml/DrillRig'/>", LogFileType.IredesQualityLog)]
        [InlineData("m.xml", "<DRMWD/>", LogFileType.IredesMwdLog)]
        [InlineData("p.xml", "<DRPPlan/>", LogFileType.IredesDrillPlan)]
        [InlineData("g.xml", "<DRMWG/>", LogFileType.Unrecognized)]
        [InlineData("x.xml", "not xml", LogFileType.Unrecognized)]
        [InlineData("notes", "", LogFileType.Unrecognized)]
        public void Detects_the_file_type(string name, string content, LogFileType expected)
        {
            Assert.Equal(expected, new FileTypeEstablisher().GetFileType(name, Encoding.UTF8.GetBytes(content)));
        }

        [Fact]
        public void Detecting_an_iredes_file_rewinds_the_stream_for_the_parser()
        {
            var stream = IredesParserTests.Stream(IredesParserTests.QualityLog);

            Assert.Equal(LogFileType.IredesQualityLog, new FileTypeEstablisher().GetFileType("q.xml", stream));
            // The parser reads the same stream after detection, so detection must leave it at its
            // start.
            Assert.Single(Parsers.QualityLog.Iredes.IredesQualityLogParser.Parse("q.xml", stream).Holes);
        }

        /// <summary>
        /// A profiler log as ClassProfilerLog reads it: two header strings, then blocks of id, count
        /// and size (navigation 35, details 39, points 36, end 41).
        /// </summary>
        private static byte[] WelnenoProfilerLog()
        {
            var stream = new MemoryStream();
            var w = new BinaryWriter(stream);
            // The size is written as 0.
            void Block(int id, int count) { w.Write(id); w.Write(count); w.Write(0); }
            void Vector(double x, double y, double z) { w.Write(x); w.Write(y); w.Write(z); }
            // Seven ints. From the asserted date, 2021-01-02 03:04:05, they run seconds, minutes
            // and hours, then day, month and year in the last three.
            void Date() { foreach (var v in new[] { 5, 4, 3, 0, 2, 1, 2021 }) w.Write(v); }
            // A translation, then three axis vectors; the first frame written puts 100 into the
            // navigation translation that the test checks.
            void Frame(double x) { Vector(x, 0, 0); Vector(1, 0, 0); Vector(0, 1, 0); Vector(0, 0, 1); }

            w.Write(Encoding.ASCII.GetBytes("Welneno Control Profiler Log\n\0v1\0"));
            Block(35, 1);
            w.Write(Encoding.ASCII.GetBytes("line\0"));
            w.Write(3);
            // The section number the test reads back as 12.5.
            w.Write(12.5);
            Vector(0, 0, 0); Vector(0, 0, 0); Date(); Date(); Date(); Frame(100); Frame(0); Date();
            Block(39, 1);
            // The details text, read back as Just("laser").
            w.Write(Encoding.ASCII.GetBytes("laser\0"));
            Block(36, 2);
            // Two points, each a vector between two leading doubles and a trailing int.
            foreach (var x in new[] { 1d, 4d })
            {
                w.Write(0d); w.Write(0d); Vector(x, 2, 3); w.Write(0);
            }
            Block(41, 1);
            w.Write(0);
            return stream.ToArray();
        }

        [Fact]
        public void Parses_a_welneno_profile_log()
        {
            var log = WelnenoProfileLogParser.Parse(new MemoryStream(WelnenoProfilerLog()));

            // Grouped in one tuple so a mismatch shows all four values.
            Assert.Equal((ProfileLogType.Profiler, ProfileNavigationType.UnknownNotNavigated, 12.5, "laser".ToJust()), (log.LogType, log.NavigationType, log.SectionNumber, log.NavigationDetails));
            Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), log.NavigationDate);
            // Scanner (x, y, z) becomes (y, z, x) in the application's reference system.
            Assert.Equal(new[] { (2d, 3d, 1d), (2d, 3d, 4d) }, log.Points.Select(p => (p.X, p.Y, p.Z)));
            Assert.Equal(100d, log.NavigationData.TranslationVector.X);

            // A blank line in a Pxy file is skipped.
            var pxy = WelnenoProfileLogParser.Parse(new MemoryStream(Encoding.ASCII.GetBytes("PXY-COORD-FILE\nheader\n1 1 2 3\n\n2 4 5 6\n")));
            // Five lines, after the two header lines one blank, leave 2 points.
            Assert.Equal(2, pxy.Points.Count);
        }

        [Fact]
        public void Slices_mwd_holes_at_a_tunnel_section()
        {
            // Starts at section 0 and runs 100 m along X.
            var tunnel = new TunnelDefinition(new SectionResolver(), 0, new List<Point3D> { new Point3D(0, 0, 0), new Point3D(100, 0, 0) });
            // A 10 m hole along the tunnel centred at x, with one sample of value 7 at 0.5 past
            // the centre.
            MwdParameterHole Hole(string id, double x) => new MwdParameterHole(id, new Line3D(new Point3D(x - 5, 0, 0), new Point3D(x + 5, 0, 0)),
                () => new[] { new MwdParameterSample(new Point3D(x + 0.5, 0, 0), 7) });

            // At section 10, hole A spans 5 to 15 and takes part; hole B spans 20 to 30 and does
            // not.
            var result = new SlicingCalculator(tunnel, new MwdSlicingSetting()).Calculate(new[] { Hole("A", 10), Hole("B", 25) }, 10);

            Assert.Equal("A", Assert.Single(result.InfluencingHolePositions).HoleId);
            // 80 x 80 boxes of 0.25 m; the box at the tunnel line takes the sample's value, a corner box none.
            Assert.Equal((80, 80), (result.Plate.NumberOfLengthBoxes, result.Plate.NumberOfBaseBoxes));
            Assert.Equal(7, result.Plate.Boxes[40, 40].WeightedValue, 9);
            Assert.False(result.Plate.Boxes[0, 0].HasAtLeastOneValue);

            // Weights fall with distance: a sample on the box centre counts 1 / 0.125 (half a box),
            // one 1 m off counts 1.
            var centre = result.Plate.Boxes[40, 40].Position;
            var samples = new[] { new MwdParameterSample(centre, 7), new MwdParameterSample(new Point3D(centre.X, centre.Y + 1, centre.Z), 1) };
            var plate = new SlicingCalculator(tunnel, new MwdSlicingSetting()).Calculate(new[] { new MwdParameterHole("C", new Line3D(new Point3D(5, 0, 0), new Point3D(15, 0, 0)), () => samples) }, 10).Plate;
            // Weights 8 and 1 give (8·7 + 1·1) / 9 = 57/9.
            Assert.Equal(57 / 9d, plate.Boxes[40, 40].WeightedValue, 9);
        }

        [Fact]
        public void Section_outside_the_tunnel_line_is_rejected()
        {
            var tunnel = new TunnelDefinition(new SectionResolver(), 100, new List<Point3D> { new Point3D(0, 0, 0), new Point3D(3, 4, 0), new Point3D(3, 4, 12) });

            // The legs are 5 and 12 long, so the line ends at 100 + 17 = 117.
            Assert.Equal(117, tunnel.EndSection, 9);
            // One past the end section is rejected rather than extrapolated.
            Assert.Throws<SectionOutOfRangeOfTunnelLineException>(() => tunnel.GetPointOnTunnelLine(118));
        }

        [Fact]
        public void Serializes_mwd_samples_and_scan_points()
        {
            var sample = new BoomerMwdSample { HoleDepthInMillimeter = 120, SampleDate = new DateTime(2021, 3, 4, 8, 0, 1), PenetrationRate = 1.5, WaterPressure = 8 };
            var parsed = Assert.Single(BoomerMwdDataSamplesSerializer.Parse(BoomerMwdDataSamplesSerializer.Serialize(new[] { sample })));
            // The date, depth, rate and pressure come back unchanged after one round trip.
            Assert.Equal((120, sample.SampleDate, 1.5, 8d), (parsed.HoleDepthInMillimeter, parsed.SampleDate, parsed.PenetrationRate, parsed.WaterPressure));

            var serializer = new PointsSerializer();
            var bytes = serializer.Serialize(new List<(Point3D, AcColor)> { (new Point3D(1, 2, 3), new AcColor(10, 20, 30)) });
            var (point, color) = Assert.Single(serializer.DeserializeWithColor(bytes));
            // The coloured form keeps each colour channel with its point.
            Assert.Equal((1d, 2d, 3d, 10, 20, 30), (point.X, point.Y, point.Z, color.Red, color.Green, color.Blue));
            Assert.Equal(new[] { 4d }, serializer.Deserialize(serializer.Serialize(new List<Point3D> { new Point3D(4, 5, 6) })).Select(p => p.X));
        }

        [Fact]
        public void Projects_a_bolt_hole_onto_the_unrolled_contour()
        {
            // Clockwise box: up the left wall (5 m), then along the roof; the roof crossing of the
            // vertical axis is the zero of the unrolled contour.
            var contour = new List<ProjectorContourPoint> { new(-5, 0), new(-5, 5), new(5, 5), new(5, 0) };

            var projected = BoltHoleContourProjector.Project(new Line3D(new Point3D(2, 4, 10), new Point3D(2, 6, 12)), contour).ValueOrDefault();
            var missing = BoltHoleContourProjector.Project(new Line3D(new Point3D(20, 20, 0), new Point3D(30, 20, 0)), contour);

            // The hole's Z values, 10 and 12, pass through unchanged.
            Assert.Equal(new[] { 2d, 0, 10, 2, 2, 12 }, new[] { projected.StartPoint, projected.EndPoint }.SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(v => Math.Round(v, 9)));
            // A hole away from every contour segment gives no projection.
            Assert.False(missing.HasValue());
        }

        [Fact]
        public void Generates_iredes_plan_ids()
        {
            var ids = new[] { IredesPlanIdHandler.GeneratePlanId(), IredesPlanIdHandler.GeneratePlanId() };

            // Each id is 24 lower-case hex characters, and two calls give different ids.
            Assert.All(ids, id => Assert.Matches("^[0-9a-f]{24}$", id));
            Assert.NotEqual(ids[0], ids[1]);
        }

        /// <summary>
        /// Stations start at 100 on a 4 m line; the profile climbs from 5 to 7 over those 4 m, a
        /// grade of 0.5.
        /// </summary>
        private const string LandXml =
            "<LandXML xmlns='http://www.landxml.org/schema/LandXML-1.2' version='1.2'><Units><Metric linearUnit='meter'/></Units>" +
            "<Alignments><Alignment name='T1' length='4' staStart='100'><CoordGeom><Line><Start>0 0</Start><End>0 4</End></Line></CoordGeom>" +
            "<Profile><ProfAlign name='p'><PVI>100 5</PVI><PVI>104 7</PVI></ProfAlign></Profile></Alignment></Alignments></LandXML>";

        [Fact]
        public void Reads_a_tunnel_line_from_landxml()
        {
            var tunnel = new LandXmlTunnelParser(new LandXmlFileParserFactory()).Parse(IredesParserTests.Stream(LandXml)).ValueOrDefault();

            Assert.Equal("T1", tunnel.TunnelName);
            // Sampled every metre, heights from the profile's grade between its two PVIs.
            Assert.Equal(new[] { 5, 5.5, 6, 6.5, 7 }, tunnel.Coordinates.Select(p => p.Z));
            // The line runs along the second coordinate, so it ends at Y = 4.
            Assert.Equal(4, tunnel.Coordinates.Last().Y, 9);
        }

        [Fact]
        public void Broken_landxml_throws_an_xml_exception()
        {
            // Unclosed XML throws XmlException instead of giving an empty result.
            Assert.Throws<XmlException>(() => new LandXmlTunnelParser(new LandXmlFileParserFactory()).Parse(IredesParserTests.Stream("<LandXML>")));
        }

    }
}
