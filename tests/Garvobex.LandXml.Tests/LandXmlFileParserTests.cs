/*
 * Tests the LandXML parser on small documents built in code. Alignment, PlanFeatures and Surfaces
 * fragments are wrapped by Document in a root with a linear unit, then parsed from a temporary
 * file or a memory stream. The tests check sampled points against values worked out by hand.
 * CreateParser wires the real surface, line and vertical profile parsers together. Other tests
 * call LandXmlVerticalProfileParser or LandXmlValidator directly, passing the element and
 * namespace themselves.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Garvobex.LandXml;
using ValleVex;
using ValleVex.AcMath;
using ValleVex.Io;
using ValleVex.Logging;

namespace Garvobex.LandXml.Tests
{
    public class LandXmlFileParserTests
    {
        /// <summary>
        /// The LandXML 1.2 namespace; every fragment is written in it, and the parsers look
        /// elements up by it.
        /// </summary>
        private const string Ns = "http://www.landxml.org/schema/LandXML-1.2";

        // Alignment: a Line heading east (northing first), then a ccw quarter curve turning north;
        // the profile climbs 0.1 per station.
        private static string Alignment(string pvi = "0 100") => $@"
  <Alignments><Alignment name=""tunnel"">
    <CoordGeom>
      <Line><Start>0 0</Start><End>0 10</End></Line>
      <Curve rot=""ccw""><Start>0 10</Start><Center>10 10</Center><End>10 20</End></Curve>
    </CoordGeom>
    <Profile><ProfAlign><PVI>{pvi}</PVI><PVI>30 103</PVI></ProfAlign></Profile>
  </Alignment></Alignments>";

        /// <summary>
        /// A 5-unit 3D line. Unlike an alignment, it is not sampled per unit: the test expects only
        /// its two end points.
        /// </summary>
        private const string PlanFeatures = @"
  <PlanFeatures name=""features""><PlanFeature name=""kerb"">
    <CoordGeom><Line><Start>0 0 5</Start><End>3 4 6</End></Line></CoordGeom>
  </PlanFeature></PlanFeatures>";

        /// <summary>
        /// One TIN face over points 1, 2 and 3; its third vertex is point 3, whose height is 3.
        /// </summary>
        private const string Surfaces = @"
  <Surfaces><Surface name=""ground"">
    <SourceData><Breaklines><Breakline name=""ridge""><PntList3D>0 0 1 0 10 2</PntList3D></Breakline></Breaklines></SourceData>
    <Definition surfType=""TIN"">
      <Pnts><P id=""1"">0 0 1</P><P id=""2"">0 10 2</P><P id=""3"">10 0 3</P></Pnts>
      <Faces><F>1 2 3</F></Faces>
    </Definition>
  </Surface></Surfaces>";

        /// <summary>
        /// The unit goes into linearUnit, which sets the factor and step length; root lets a test
        /// give a wrong root element.
        /// </summary>
        private static string Document(string body, string unit = "meter", string root = "LandXML") =>
            $@"<{root} xmlns=""{Ns}"" version=""1.2""><Units><Metric linearUnit=""{unit}""/></Units>{body}</{root}>";

        // Built as 008's LandXmlFileParserFactory builds it.
        private static LandXmlFileParser CreateParser() =>
            new LandXmlFileParser(
                new FileGateway(new NullLogger()),
                new LandXmlUnitTranslationFactorFactory(),
                new LandXmlValidator(),
                new LandXmlSurfacesParser(new LandXmlSurfaceParser(), new LandXmlBreaklineParser()),
                new LandXmlLinesParser(
                    new LandXmlGeometryParser(),
                    new LandXmlElementParsersFactory(new LandXml2DGeometriesToBreaklineConverter(), new LandXmlGeometryParser()),
                    new LandXmlVerticalProfileParser(new LandXmlGeometryParser())));

        /// <summary>
        /// ValueOrDefault turns an empty result into null, which Parse_WrongRoot checks.
        /// </summary>
        private static LandXmlFileContent ParseText(string xml) =>
            CreateParser().Parse(new MemoryStream(Encoding.UTF8.GetBytes(xml))).ValueOrDefault();

        [Fact]
        public void Parse_FromPath_ReadsSurfacesAlignmentsAndPlanFeatures()
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, Document(Surfaces + Alignment() + PlanFeatures));
            var content = CreateParser().Parse(path).ValueOrDefault();
            // Deleted right after parsing; the result no longer needs the file.
            File.Delete(path);

            var model = content.LandXmlTerrainModel;
            var surface = model.SurfaceModels.Single();
            Assert.Equal("ground", surface.Name.ValueOrDefault());
            Assert.Equal(3, surface.Surface.Points.Count);
            Assert.Equal(3, surface.Surface.Faces.Single().Point3.Z);
            Assert.Equal("ridge", surface.Lines.Single().Name.ValueOrDefault());
            // The breakline's flat list of six numbers gives two points, (0, 0, 1) and (0, 10, 2).
            Assert.Equal(new AcPoint(0, 10, 2), surface.Lines.Single().Single()[1]);

            var kerb = model.PlanFeatureLinesModels.Single().Lines.Single();
            Assert.Equal(new[] { new AcPoint(0, 0, 5), new AcPoint(3, 4, 6) }, kerb.Single());

            // Line and curve join into one breakline: 11 points on the line, 16 more on the curve.
            var alignment = model.AlignmentLinesModels.Single().Lines.Single();
            Assert.Equal("tunnel", alignment.Name.ValueOrDefault());
            var points = alignment.Single();
            // The line gives stations 0 to 10; the curve, 5π ≈ 15.71 long, gives 11 to 25 plus its
            // end at 25.71.
            Assert.Equal(27, points.Count);
            // Point 5 is station 5; on a grade of 0.1 from 100 that is 100.5.
            Assert.Equal(100.5, points[5].Z, 6);
            // 5 along the ccw curve: 0.5 rad round the centre (N 10, E 10) from due south.
            var onCurve = points[15];
            Assert.Equal(10 - 10 * System.Math.Cos(0.5), onCurve.X, 6);
            Assert.Equal(10 + 10 * System.Math.Sin(0.5), onCurve.Y, 6);
            Assert.Equal(101.5, onCurve.Z, 6);
            // The end station is 10 + 5π ≈ 25.71, so its height is about 102.57. Computed values
            // are compared with the tolerance comparer.
            Assert.Equal(new AcPoint(10, 20, 100 + 0.1 * (10 + 5 * System.Math.PI)), points.Last(), new PointComparer());
        }

        [Fact]
        public void Parse_CurveOverHalfACircle_FollowsTheLongArc()
        {
            // Three quarters of a turn ccw round (N 0, E 0) from due east to due south.
            var xml = Document(@"<Alignments><Alignment name=""loop""><CoordGeom>
              <Curve rot=""ccw""><Start>0 10</Start><Center>0 0</Center><End>-10 0</End></Curve>
            </CoordGeom></Alignment></Alignments>");

            // Without a Profile every height is 0.
            var points = ParseText(xml).LandXmlTerrainModel.AlignmentLinesModels.Single().Lines.Single().Single();

            // 15 pi long: a point every unit from 0 to 47, then the end.
            Assert.Equal(49, points.Count);
            // 20 units along a radius of 10 is 2 rad ccw from due east, so the northing is 10 sin
            // 2 and the easting 10 cos 2.
            Assert.Equal(new AcPoint(10 * System.Math.Sin(2), 10 * System.Math.Cos(2), 0), points[20], new PointComparer());
            Assert.Equal(new AcPoint(-10, 0, 0), points.Last(), new PointComparer());
        }

        [Fact]
        public void Parse_FeetFile_GivesFactorAndSamplesEveryFoot()
        {
            var content = ParseText(Document(Alignment(), "foot"));

            // 0.3048 is the metres per foot, reported for converting the content later.
            Assert.Equal(0.3048, content.UnitTranslationFactor);
            // The 10 ft line is sampled every 1/0.3048 units: 0, 3.28, 6.56, 9.84, 10.
            var points = content.LandXmlTerrainModel.AlignmentLinesModels.Single().Lines.Single().Single();
            // The line runs along the second coordinate, so Y shows the sampling step; values are
            // rounded to 4 places.
            Assert.Equal(new[] { 0, 3.2808, 6.5617, 9.8425, 10 }, points.Take(5).Select(p => System.Math.Round(p.Y, 4)));
        }

        [Fact]
        public void VerticalProfile_CircCurve_IsArcOfItsRadiusTangentToBothGrades()
        {
            var alignment = XElement.Parse($@"<Alignment xmlns=""{Ns}""><Profile><ProfAlign>
                <PVI>0 0</PVI><CircCurve length=""20"" radius=""100"">50 5</CircCurve><PVI>100 0</PVI>
              </ProfAlign></Profile></Alignment>");

            // The profile parser takes the Alignment element and the namespace, with no file or
            // unit factor.
            var heights = new LandXmlVerticalProfileParser(new LandXmlGeometryParser()).Parse(alignment, Ns).ValueOrDefault();

            // A grade line up to the curve, the arc, and a grade line down from it.
            Assert.Equal(3, heights.Count);
            var arc = heights[1];
            // Grades of +0.1 then −0.1 make a crest, which runs clockwise along the stations.
            Assert.True(arc.IsArc && arc.Clockwise);
            Assert.Equal(100, arc.Radius);
            Assert.Equal(heights[0].EndPoint, arc.StartPoint);
            // The shared end points show the arc is tangent-joined to both grade lines.
            Assert.Equal(arc.EndPoint, heights[2].StartPoint);
            // Crest symmetric about the PVI: centre below it at R / cos(deflection / 2).
            var centre = arc.CalculateSliceCenterPoint();
            Assert.Equal(50, centre.X, 6);
            // atan 0.1 is half the deflection and cos(atan 0.1) = 1/√1.01, so the centre lies
            // 100√1.01 below the PVI height of 5.
            Assert.Equal(5 - 100 * System.Math.Sqrt(1.01), centre.Y, 6);
        }

        [Fact]
        public void VerticalProfile_UnsupportedElement_Throws()
        {
            var alignment = XElement.Parse($@"<Alignment xmlns=""{Ns}""><Profile><ProfAlign>
                <PVI>0 0</PVI><ParaCurve length=""20"">50 5</ParaCurve><PVI>100 0</PVI>
              </ProfAlign></Profile></Alignment>");

            var exception = Assert.Throws<LandXmlParseUnsupportedProfAlignTypeException>(
                () => new LandXmlVerticalProfileParser(new LandXmlGeometryParser()).Parse(alignment, Ns));
            // The exception names the element the profile parser could not handle.
            Assert.Equal("ParaCurve", exception.ProfAlignType);
        }

        [Fact]
        public void Parse_BadNumber_SkipsOnlyThatAlignment()
        {
            // The alignment's first PVI holds "x" in place of a height.
            var model = ParseText(Document(Alignment("0 x") + PlanFeatures)).LandXmlTerrainModel;

            // The alignment model is still returned, only without lines; the plan features are
            // parsed as usual.
            Assert.Empty(model.AlignmentLinesModels.Single().Lines);
            Assert.Single(model.PlanFeatureLinesModels.Single().Lines);
        }

        [Fact]
        public void Parse_WrongRoot_GivesValidationErrorAndNothing()
        {
            var xml = Document(PlanFeatures, root: "Drawing");

            // Validation takes a parsed XDocument and returns its error messages.
            var errors = new LandXmlValidator().Validate(XDocument.Parse(xml)).ValueOrDefault();

            Assert.Contains("Drawing", errors.Single());
            // A document that fails validation yields no content at all.
            Assert.Null(ParseText(xml));
        }

        [Fact]
        public void Parse_MissingFile_Throws()
        {
            // A missing file is not turned into an empty result; the exception reaches the caller.
            Assert.Throws<FileNotFoundException>(() => CreateParser().Parse(Path.Combine(Path.GetTempPath(), "missing.xml")));
        }

        private class PointComparer : System.Collections.Generic.IEqualityComparer<AcPoint>
        {
            /// <summary>
            /// Points count as equal within 1e-6 of each other.
            /// </summary>
            public bool Equals(AcPoint a, AcPoint b) => (a - b).Length < 1e-6;
            /// <summary>
            /// A constant hash keeps any two points within the tolerance on equal hashes, so
            /// comparisons always reach Equals.
            /// </summary>
            public int GetHashCode(AcPoint p) => 0;
        }
    }
}
