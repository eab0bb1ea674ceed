/*
 * Drives the analysis server end to end over HTTP. Each test builds a site and tunnel, then
 * uploads production logs, profiler logs or scanned points built in memory, or writes entities
 * through the analysis context. It then reads the JSON the analysis endpoints return. The builders
 * place holes and points so that expected geo coordinates, sections, areas and volumes follow by
 * hand from the given frames. The class fixture shares one server and database, so every test
 * starts with NewTunnel and works only with its own site and tunnel ids; one test also listens to
 * SignalR notifications and streams the tunnel profile.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Channels;
using Garvobex.Um.Core.Mwd;
using Garvobex.Um.Server.Analysis;
using Garvobex.Um.Server.Analysis.Sites;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using ValleVex;
using ValleVex.ManagerUtils;

namespace Garvobex.Um.Server.Tests;

/// <summary>
/// The analysis jobs over HTTP. Each test makes its own site (as the product sharing the database
/// would) and its tunnel T1 through the planning endpoint: a straight line from (0,0,0) to
/// (0,100,0), sections 0 to 100.
/// </summary>
public class AnalysisTests : IClassFixture<ServerFactory>
{
    /// <summary>
    /// A fixed id that no test creates, used to ask for a tunnel, site or scan that does not exist.
    /// </summary>
    private const string Unknown = "00000000-0000-0000-0000-000000000009";

    /// <summary>Holes as "type x1 y1 z1 x2 y2 z2" in the log's frame (x across, y up, z forward).</summary>
    private static readonly string[] Face =
    {
        "contour -2 1 0 -2 1 4", "contour 2 1 0 2 1 4", "contour 2 3 0 2 3 4", "contour -2 3 0 -2 3 4", "cut 0 2 0 0 2 4", "bolt 2.5 3 1 4 3 1",
    };

    /// <summary>
    /// One factory, and so one server and database, serves all tests of the class.
    /// </summary>
    private readonly ServerFactory _factory;

    public AnalysisTests(ServerFactory factory) => _factory = factory;

    /// <summary>
    /// An IREDES quality log as 008's parser reads it, logged on day reportId / 1000 of March. The
    /// identity frame puts section reportId / 1000 at the log's origin: geo = (x, section + z, y).
    /// </summary>
    private static byte[] Iredes(string tunnel, int reportId, params string[] holes) => Encoding.UTF8.GetBytes(
        "<DRPQual xmlns='http://www.iredes.org/xml/DrillRig' xmlns:IR='http://www.iredes.org/xml'><IR:GenHead><IR:FileCreateDate>2021-03-04T10:00:00</IR:FileCreateDate>" +
        "<IR:IRversion>V 1.0</IR:IRversion><IR:EquipmentInfo><IR:EqpManufact>M</IR:EqpManufact><IR:EqpType>Boomer</IR:EqpType><IR:EqpSysVer>RCS 5.2</IR:EqpSysVer></IR:EquipmentInfo></IR:GenHead>" +
        $"<IR:StartLogTime>2021-03-{reportId / 1000:00}T08:00:00</IR:StartLogTime><IR:EndLogTime>2021-03-{reportId / 1000:00}T09:30:00</IR:EndLogTime><IR:ReportId>{reportId}</IR:ReportId>" +
        $"<ReferenceData><TunLineRef>{tunnel}</TunLineRef></ReferenceData><PositionQuality><SetUpType>Laser</SetUpType><Coordsystem><IR:TMatrix>" +
        $"{Col(1, 0, 0)}{Col(0, 1, 0)}{Col(0, 0, 1)}{Col(0, reportId / 1000.0, 0)}</IR:TMatrix></Coordsystem></PositionQuality><DrillQuality>" +
        string.Concat(holes.Select(h => h.Split(' ')).Select((h, i) => $"<HoleQualityData><Hole><HoleId>{i + 1}</HoleId>{Point("StartPoint", h[1..4])}{Point("EndPoint", h[4..])}" +
            $"<TypeOfHole>{h[0]}</TypeOfHole><DrillBitDia>45</DrillBitDia></Hole><BoomId>{i % 2 + 1}</BoomId><AvgPenetr>0.05</AvgPenetr></HoleQualityData>")) +
        "</DrillQuality></DRPQual>");

    private static string Col(double x, double y, double z) => $"<IR:Col><IR:x>{x}</IR:x><IR:y>{y}</IR:y><IR:z>{z}</IR:z></IR:Col>";

    /// <summary>
    /// The coordinates are inserted exactly as written in the hole string, so no number formatting
    /// is involved.
    /// </summary>
    private static string Point(string tag, string[] p) => $"<{tag}><IR:PointX>{p[0]}</IR:PointX><IR:PointY>{p[1]}</IR:PointY><IR:PointZ>{p[2]}</IR:PointZ></{tag}>";

    /// <summary>A Boomer quality log at section 20: a contour hole and a bolt, 4 m forward, at x 1 and -1, 2 m up.</summary>
    private static byte[] Boomer(string tunnel) => Encoding.ASCII.GetBytes(
        $"ROUND LOG\nRCS 1.9\n[ROUNDDATA]\nplan.drp\n{tunnel}\nlaser.las\n20000\n2021-03-20 08:00:00\n2021-03-20 09:00:00\nAB12\n0\nskipped\n\n[BOOM1]\nNo X Y Z\n" +
        "1 26000 27000 0 0 0 4000 9 0 120 250 1 1 4 0 2021-03-20 08:10:00 2\n2 24000 27000 0 0 0 4000 5 0 120 250 1 1 4 0 2021-03-20 08:20:00 0\n" +
        "Transform [1 0 0 0 0 1 0 -1 0 0 -20 0]\n");

    /// <summary>
    /// A Welneno profiler log as ClassProfilerLog reads it: the RCS navigation block (40) naming
    /// the tunnel and section 12.5, three points (36) and the end block (41).
    /// </summary>
    private static byte[] Welneno(string tunnel)
    {
        // The binary format has no field names, so the writes must follow the reader's field order
        // exactly; one missing or extra write shifts every later field. BinaryWriter writes ints
        // and doubles little-endian.
        var stream = new MemoryStream();
        var w = new BinaryWriter(stream);
        // A block header is the id, the item count and a trailing zero.
        void Block(int id, int count) { w.Write(id); w.Write(count); w.Write(0); }
        // UTF-16 text ending in a null character.
        void Text(string text) => w.Write(Encoding.Unicode.GetBytes(text + "\0"));
        void Vector(double x, double y, double z) { w.Write(x); w.Write(y); w.Write(z); }
        // Each date is seven ints.
        void Date() { foreach (var v in new[] { 5, 4, 3, 0, 2, 1, 2021 }) w.Write(v); }
        // A frame is an origin followed by three axis vectors.
        void Frame(double y) { Vector(0, y, 0); Vector(1, 0, 0); Vector(0, 1, 0); Vector(0, 0, 1); }

        w.Write(Encoding.ASCII.GetBytes("Welneno Control Profiler Log\n\0v1\0"));
        Block(40, 1);
        // The tunnel name sits sixth in this list, and the import matches it against the site's
        // tunnels.
        foreach (var text in new[] { "line", "s1", "t1", "f1", "site", tunnel, "face" }) Text(text);
        w.Write(1); w.Write(2); w.Write(12.5);
        Vector(0, 0, 0); Vector(0, 0, 0); Date(); Date(); Date(); Frame(-12.5); Frame(0); Date();
        Text("laser"); Text("operator"); w.Write(0);
        // Three points given as (y, z) pairs; the middle one, (0, 4), is expected back at geo (0,
        // 12.5, 4).
        Block(36, 3);
        foreach (var (y, z) in new[] { (3d, 1d), (0d, 4d), (-3d, 1d) })
        {
            w.Write(0d); w.Write(0d); Vector(0, y, z); w.Write(0);
        }
        // Closing block that ends the log.
        Block(41, 1);
        w.Write(0);
        return stream.ToArray();
    }

    /// <summary>Scanned XYZ rows at y 10.2: the walls of the planned 6 x 4 box, a roof 0.5 m above its 4 m.</summary>
    private static readonly byte[] Scan = Encoding.ASCII.GetBytes(string.Join("\n",
        new[] { (3, 2.5), (3, 3.5), (2, 4.5), (0, 4.5), (-2, 4.5), (-3, 3.5), (-3, 2.5) }.Select(p => FormattableString.Invariant($"{p.Item1} 10.2 {p.Item2} 10 20 30"))));

    /// <summary>
    /// The site row must exist before a tunnel can be planned in it, so it is inserted with SQL
    /// first, with forward axis (0, 0, 1) and vertical axis (0, 1, 0). The login answer's jwtToken
    /// becomes the client's bearer header, so every later request and the hub connection are
    /// authenticated.
    /// </summary>
    private async Task<(HttpClient Client, string Site, string Tunnel)> NewTunnel()
    {
        var client = _factory.CreateClient();
        var site = Guid.NewGuid().ToString();
        _factory.Execute("INSERT INTO Site (Id, Name, CoordinateSystem_ForwardAxisX, CoordinateSystem_ForwardAxisY, CoordinateSystem_ForwardAxisZ, " +
                         "CoordinateSystem_VerticalAxisX, CoordinateSystem_VerticalAxisY, CoordinateSystem_VerticalAxisZ, CoordinateSystem_Orientation) VALUES (@p0, 'S', 0, 0, 1, 0, 1, 0, 0)", site);
        var login = await client.PostAsJsonAsync("api/login", "alice");
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (await login.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("jwtToken").GetString());
        return (client, site, await AddTunnel(client, site, "T1"));
    }

    /// <summary>
    /// The body is written by hand. Its tunnel line runs 100 m along y from section 0, which makes
    /// the section equal to geo y in these tests. The response is the new tunnel id as a JSON
    /// string.
    /// </summary>
    private static async Task<string> AddTunnel(HttpClient client, string site, string name)
    {
        var response = await client.PostAsync($"api/planning/site/{site}/tunnels", new StringContent(
            $"{{\"tunnelName\":\"{name}\",\"startSection\":0,\"tunnelLine\":[{{\"x\":0,\"y\":0,\"z\":0}},{{\"x\":0,\"y\":100,\"z\":0}}],\"drillPlans\":[]}}", Encoding.UTF8, "application/json"));
        return await response.Content.ReadFromJsonAsync<string>();
    }

    /// <summary>
    /// Sends the bytes as a multipart part named file under the given file name; the refusal tests
    /// show that both name and content matter.
    /// </summary>
    private static Task<HttpResponseMessage> Upload(HttpClient client, string url, string fileName, byte[] bytes) =>
        client.PostAsync(url, new MultipartFormDataContent { { new ByteArrayContent(bytes), "file", fileName } });

    /// <summary>
    /// Asserting OK here stops a test at a failed import rather than at a later, confusing read.
    /// </summary>
    private static async Task Import(HttpClient client, string site, string fileName, byte[] bytes) =>
        Assert.Equal(HttpStatusCode.OK, (await Upload(client, $"api/analysis/site/{site}/productionlog", fileName, bytes)).StatusCode);

    private static async Task<JsonElement> Get(HttpClient client, string url) => await client.GetFromJsonAsync<JsonElement>(url);

    /// <summary>
    /// Sorted so comparisons do not depend on the order in which the server lists values.
    /// </summary>
    private static double[] Numbers(JsonElement array) => array.EnumerateArray().Select(e => e.GetDouble()).OrderBy(d => d).ToArray();

    /// <summary>
    /// Rounded to six decimals so transform round-off, such as 10.999999999, compares equal to 11.
    /// </summary>
    private static double[] Xyz(JsonElement point) => new[] { "x", "y", "z" }.Select(c => Math.Round(point.GetProperty(c).GetDouble(), 6)).ToArray();

    /// <summary>Writes what only the product sharing the database creates, through the analysis context.</summary>
    private async Task Seed(string site, string tunnel, Action<Site, Tunnel> seed)
    {
        // A fresh scope gives its own context. Sites are loaded with their tunnels and rounds so a
        // seed can change a round's planned holes. SingleAsync throws if the site is missing, and
        // SaveChangesAsync stores whatever the seed changed.
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<AnalysisContext>();
        var found = await context.Sites.Include(s => s.Tunnels).ThenInclude(t => t.Rounds).SingleAsync(s => s.Id == Guid.Parse(site));
        seed(found, found.Tunnels.Single(t => t.Id == Guid.Parse(tunnel)));
        await context.SaveChangesAsync();
    }

    /// <summary>The planned contour at section 0: a 6 m wide, 4 m high box, drawn clockwise from the left foot.</summary>
    private static void AddContour(Tunnel tunnel)
    {
        // Its area, 6 × 4 = 24 m², is what the volume test multiplies by slice length.
        var contour = new Contour();
        foreach (var (x, y) in new[] { (-3d, 0d), (-3d, 4d), (3d, 4d), (3d, 0d) })
        {
            contour.AddPoint(x, y);
        }

        tunnel.AddSection(0, 0, contour.ToJust());
    }

    [Fact]
    public async Task Iredes_log_becomes_a_round_with_its_holes_in_the_named_tunnel()
    {
        var (client, site, tunnel) = await NewTunnel();
        // A second tunnel in the same site shows that the log's TunLineRef T1 picks the tunnel.
        var other = await AddTunnel(client, site, "T0");

        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));

        var round = (await Get(client, $"api/analysis/tunnel/{tunnel}/rounds")).EnumerateArray().Single();
        var holes = await Get(client, $"api/analysis/tunnel/{tunnel}/round/{round.GetProperty("id").GetString()}");
        var bolt = (await Get(client, $"api/analysis/tunnel/{tunnel}/drilledholes?categories=Bolt")).GetProperty("drilledHoles").EnumerateArray().Single();
        // An IREDES round is named by its report id, whereas the text rig log below yields a round
        // named 20.
        Assert.Equal("10000", round.GetProperty("name").GetString());
        Assert.Empty((await Get(client, $"api/analysis/tunnel/{other}/rounds")).EnumerateArray());
        // The four contour holes and the cut count as Blast, and the bolt counts as Bolt; the list
        // is sorted before comparing.
        Assert.Equal(new[] { "Blast", "Blast", "Blast", "Blast", "Blast", "Bolt" }, holes.EnumerateArray().Select(h => h.GetProperty("category").GetString()).Order());
        // Bolt start (2.5, 3, 1) at section 10 maps to (2.5, 10 + 1, 3).
        Assert.Equal(new[] { 2.5, 11, 3 }, Xyz(bolt.GetProperty("startPoint")));
        Assert.Equal(new[] { 4d, 11, 3 }, Xyz(bolt.GetProperty("endPoint")));
        // The 45 mm bit diameter is returned in metres.
        Assert.Equal(0.045, bolt.GetProperty("drillBitDiameterInMeter").GetDouble());
    }

    [Fact]
    public async Task Boomer_log_becomes_a_round_with_its_holes_in_the_named_tunnel()
    {
        var (client, site, tunnel) = await NewTunnel();

        await Import(client, site, "r.log", Boomer("T1"));

        var round = (await Get(client, $"api/analysis/tunnel/{tunnel}/rounds")).EnumerateArray().Single();
        var holes = (await Get(client, $"api/analysis/tunnel/{tunnel}/drilledholes?categories=Blast&categories=Bolt")).GetProperty("drilledHoles").EnumerateArray().ToList();
        Assert.Equal("20", round.GetProperty("name").GetString());
        Assert.Equal(new[] { "Blast", "Bolt" }, holes.Select(h => h.GetProperty("category").GetString()).Order());
        // The hole at x -1 runs from section 20 to 24 at 2 m height.
        Assert.Contains(holes, h => Xyz(h.GetProperty("startPoint")).SequenceEqual(new[] { -1d, 20, 2 }) && Xyz(h.GetProperty("endPoint")).SequenceEqual(new[] { -1d, 24, 2 }));
    }

    [Fact]
    public async Task Welneno_log_becomes_a_profile_scan_at_its_section_in_the_named_tunnel()
    {
        var (client, site, tunnel) = await NewTunnel();
        var other = await AddTunnel(client, site, "T0");

        await Import(client, site, "p.lg5", Welneno("T1"));

        // The scan id is read straight from the database table.
        var scanId = _factory.Scalar("SELECT Id FROM ProfileScan WHERE TunnelId = @p0", tunnel);
        var scan = await Get(client, $"api/analysis/tunnel/{tunnel}/profilescan/{scanId}");
        // Section 12.5 comes from the navigation block; the other tunnel gets nothing.
        Assert.Equal(new[] { 12.5 }, Numbers((await Get(client, $"api/analysis/tunnel/{tunnel}/scannedsections")).GetProperty("sections")));
        Assert.Empty(Numbers((await Get(client, $"api/analysis/tunnel/{other}/scannedsections")).GetProperty("sections")));
        Assert.Equal(3, scan.GetProperty("points").GetArrayLength());
        Assert.Equal(new[] { 0d, 12.5, 4 }, Xyz(scan.GetProperty("points")[1].GetProperty("geoCoordinate")));
    }

    [Fact]
    public async Task Scanned_points_become_a_profile_scan_with_their_colours()
    {
        var (client, _, tunnel) = await NewTunnel();

        // This upload goes to the tunnel directly, so the file needs no tunnel name.
        var response = await Upload(client, $"api/analysis/tunnel/{tunnel}/scannedData", "s.xyz", Scan);

        var scanId = _factory.Scalar("SELECT Id FROM ProfileScan WHERE TunnelId = @p0", tunnel);
        var points = (await Get(client, $"api/analysis/tunnel/{tunnel}/profilescan/{scanId}")).GetProperty("points");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(new[] { 10.2 }, Numbers((await Get(client, $"api/analysis/tunnel/{tunnel}/scannedsections")).GetProperty("sections")));
        // Row 3 keeps its coordinates as geo values, and its last three columns become the colour.
        Assert.Equal(new[] { 0d, 10.2, 4.5 }, Xyz(points[3].GetProperty("geoCoordinate")));
        Assert.Equal("{\"r\":10,\"g\":20,\"b\":30}", points[3].GetProperty("color").GetRawText());
    }

    [Fact]
    public async Task Summary_and_completion_follow_the_rounds()
    {
        var (client, site, tunnel) = await NewTunnel();
        // Report ids 10000 and 14000 place the rounds at sections 10 and 14, on days 10 and 14.
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        await Import(client, site, "q2.xml", Iredes("T1", 14000, Face));

        var summary = await Get(client, $"api/analysis/tunnel/{tunnel}/summary");
        // 14 of 100 m is 14 percent, and four days between rounds is 4 × 24 × 60 = 5760 minutes.
        var completion = await Get(client, $"api/analysis/tunnel/{tunnel}/completion");

        // Two rounds 4 m and four days apart on a 100 m tunnel, the last at section 14.
        Assert.Equal(new[] { 14d, 14, 4, 5760 }, new[] { completion.GetProperty("percentageDrilled"), summary.GetProperty("percentageDrilled"),
            summary.GetProperty("metersAveragePullLength"), summary.GetProperty("minutesAverageRoundCycleTime") }.Select(e => Math.Round(e.GetDouble(), 6)));
        // Each round has one bolt of 1.5 m (x 2.5 to 4), so 2 holes and 3.0 m. At rate 0.05 each
        // takes 30, so 60 for both, shown as 1.0 minute.
        Assert.Equal("{\"holeType\":\"Bolt\",\"numberOfHoles\":2,\"metersDrilled\":3.0,\"minutesDrilled\":1.0}", summary.GetProperty("holeSummary")[0].GetRawText());
        // The tunnel's start is the first round's log start time.
        Assert.Equal("2021-03-10T08:00:00", summary.GetProperty("tunnelTimeSummary").GetProperty("startTime").GetString());
    }

    [Fact]
    public async Task Summary_cache_is_refreshed_by_a_new_round()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        var before = await Get(client, $"api/analysis/tunnel/{tunnel}/summary");

        // The second round has a single cut hole, so the Blast count goes from 5 to 6; a summary
        // cached before this import would still show 5.
        await Import(client, site, "q2.xml", Iredes("T1", 14000, "cut 0 2 0 0 2 4"));

        var after = await Get(client, $"api/analysis/tunnel/{tunnel}/summary");
        // Index 0 of the hole summary is Bolt, so index 1 is Blast.
        Assert.Equal(5, before.GetProperty("holeSummary")[1].GetProperty("numberOfHoles").GetInt32());
        Assert.Equal(6, after.GetProperty("holeSummary")[1].GetProperty("numberOfHoles").GetInt32());
        Assert.Equal(14, after.GetProperty("percentageDrilled").GetDouble(), 6);
    }

    [Fact]
    public async Task Summary_report_is_a_spreadsheet_in_english()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));

        // The last path segment picks the report language.
        var response = await client.GetAsync($"api/analysis/tunnel/{tunnel}/tunnelsummaryreport/en");

        // An .xlsx answer is a zip of OpenXML parts, so its entries are read straight from the
        // archive.
        using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
        string Part(string name) => new StreamReader(zip.GetEntry(name)!.Open()).ReadToEnd();
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.Content.Headers.ContentType?.MediaType);
        Assert.Contains("name=\"Hole Summary\"", Part("xl/workbook.xml"));
        Assert.Contains("<x:v>Average Pull Length</x:v>", Part("xl/worksheets/sheet1.xml"));
        Assert.Contains("<x:v>Unspecified</x:v>", Part("xl/worksheets/sheet2.xml"));
    }

    /// <summary>
    /// Without categories nothing is returned. With Blast, the sections are 10 and 14 and the holes
    /// are 5 + 1 = 6, with the bolt left out.
    /// </summary>
    [Theory]
    [InlineData("", new double[0], 0)]
    [InlineData("?categories=Blast", new[] { 10d, 14 }, 6)]
    public async Task Drilled_sections_and_holes_are_filtered_by_hole_category(string query, double[] sections, int holes)
    {
        var (client, site, tunnel) = await NewTunnel();
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        await Import(client, site, "q2.xml", Iredes("T1", 14000, "cut 0 2 0 0 2 4"));

        var drilledSections = await Get(client, $"api/analysis/tunnel/{tunnel}/drilledsections{query}");
        var drilledHoles = await Get(client, $"api/analysis/tunnel/{tunnel}/drilledholes{query}");

        Assert.Equal(sections, Numbers(drilledSections.GetProperty("sections")));
        Assert.Equal(holes, drilledHoles.GetProperty("drilledHoles").GetArrayLength());
    }

    [Fact]
    public async Task Hole_outline_is_the_hull_of_the_face_hole_ends_and_planned_holes_come_from_the_rounds()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        // The planned hole is given in the round's frame, (0, 2, 0) to (0, 2, 4), and is expected
        // back at geo (0, 10, 2) to (0, 14, 2).
        await Seed(site, tunnel, (_, t) => t.Rounds.Single().PlannedHoles.Add(new PlannedHole(new ReferenceSystemCoordinate(0, 2, 0), new ReferenceSystemCoordinate(0, 2, 4))));

        var outline = (await Get(client, $"api/analysis/tunnel/{tunnel}/drilledholeoutlines")).GetProperty("outlines").EnumerateArray().Single();
        var planned = (await Get(client, $"api/analysis/tunnel/{tunnel}/plannedholes")).GetProperty("holes").EnumerateArray().Single();

        // The four contour holes end 4 m in, at section 14, at x ±2 and heights 1 and 3; the cut's
        // end at (0, 14, 2) lies inside them.
        Assert.Equal(new[] { "-2 14 1", "-2 14 3", "2 14 1", "2 14 3" }, outline.GetProperty("coordinates").EnumerateArray().Select(c => string.Join(" ", Xyz(c))).Order());
        Assert.Equal(new[] { 0d, 10, 2 }, Xyz(planned.GetProperty("startPoint")));
        Assert.Equal(new[] { 0d, 14, 2 }, Xyz(planned.GetProperty("endPoint")));
    }

    /// <summary>
    /// A Boomer MWD round at section 10: four holes from section 9 to 13 at x ±1.9, 1.1 and 2.9 m
    /// up, their penetration rate 2.5 at 1.5 m depth and 3.5 at 3.5 m; the rig frame maps (x, y, z)
    /// to geo (-x, 10 + z, y).
    /// </summary>
    private static void AddMwd(Tunnel tunnel)
    {
        // One sample list is serialized once and given to all four holes, with depths in
        // millimetres.
        var samples = BoomerMwdDataSamplesSerializer.Serialize(new[] { (1500, 2.5), (3500, 3.5) }
            .Select(s => new BoomerMwdSample { HoleDepthInMillimeter = s.Item1, PenetrationRate = s.Item2, SampleDate = new DateTime(2021, 3, 10) }).ToList());
        tunnel.AddMwdRound(new BoomerMwdRound(new SectionNumber(10), new[] { (-1.9, 1.1), (1.9, 1.1), (-1.9, 2.9), (1.9, 2.9) }
            .Select(p => new BoomerMwdHole(new ReferenceSystemCoordinate(p.Item1, p.Item2, -1), new ReferenceSystemCoordinate(p.Item1, p.Item2, 3),
                new RotationMatrix { M11 = -1, M23 = 1, M32 = 1 }, new TranslationVector(0, 10, 0), samples)).ToList()));
        tunnel.MwdSlicingSettings = new TunnelMwdSlicingSettings(1, 1, 0.5);
    }

    [Fact]
    public async Task Slice_has_the_contour_the_scanned_profile_its_over_and_underbreak_and_mwd()
    {
        var (client, site, tunnel) = await NewTunnel();
        // The scan at y 10.2 is the profile that the slice at section 10 picks up.
        await Upload(client, $"api/analysis/tunnel/{tunnel}/scannedData", "s.xyz", Scan);
        await Seed(site, tunnel, (_, t) => { AddContour(t); AddMwd(t); });

        var result = await Get(client, $"api/analysis/tunnel/{tunnel}/slices/10");

        var (slice, mwd) = (result.GetProperty("contourSliceResult"), result.GetProperty("mwdSlices")[0]);
        // Adding 0 turns -0 into 0.
        string Points(JsonElement points) => string.Join(" ", points.EnumerateArray().Select(p => FormattableString.Invariant($"{p.GetProperty("x").GetDouble() + 0},{p.GetProperty("y").GetDouble()}")));
        Assert.Equal("-3,0 -3,4 3,4 3,0", Points(slice.GetProperty("planned")));
        Assert.Equal("-3,2.5 -3,3.5 -2,4.5 0,4.5 2,4.5 3,3.5 3,2.5", Points(slice.GetProperty("profile")));
        // The profile crosses the roof y = 4 halfway between (±3, 3.5) and (±2, 4.5), at x ±2.5.
        // The overbreak runs from there over the three top points, a trapezoid with widths 5 and 4
        // and height 0.5, so 2.25 m².
        Assert.Equal("-2.5,4 -2,4.5 0,4.5 2,4.5 2.5,4", Points(slice.GetProperty("overbreak").EnumerateArray().Single()));
        // Below the roof, the same segments cut off the box corners at (±3, 4): two triangles of
        // 0.5 × 0.5 / 2 = 0.125 m² each.
        Assert.Equal(2, slice.GetProperty("underbreak").GetArrayLength());
        Assert.Equal((0, 0.25), (mwd.GetProperty("parameterIndex").GetInt32(), mwd.GetProperty("valueRadius").GetDouble()));
        // Every value at section 10 is the 2.5 sample; the NotEmpty check that follows keeps All
        // from passing on an empty list.
        Assert.All(mwd.GetProperty("values").EnumerateArray(), v => Assert.Equal(2.5, v.GetProperty("value").GetDouble()));
        Assert.NotEmpty(mwd.GetProperty("values").EnumerateArray());
    }

    [Fact]
    public async Task Mwd_values_of_a_section_range_come_from_the_holes_samples()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Seed(site, tunnel, (_, t) => AddMwd(t));

        var values = (await Get(client, $"api/analysis/tunnel/{tunnel}/mwd/10/14/0")).GetProperty("values").EnumerateArray().ToList();
        // Parameter 50 is not a known index, which the API answers with BadRequest.
        var unknownParameter = await client.GetAsync($"api/analysis/tunnel/{tunnel}/mwd/10/14/50");

        // Plates of 2 m at sections 10 and 12, each holding the samples at its own depth.
        Assert.Equal(new[] { 2.5, 3.5 }, values.Select(v => v.GetProperty("value").GetDouble()).Distinct().Order());
        Assert.All(values, v => Assert.Equal(v.GetProperty("position").GetProperty("y").GetDouble() < 12 ? 2.5 : 3.5, v.GetProperty("value").GetDouble()));
        Assert.Equal(HttpStatusCode.BadRequest, unknownParameter.StatusCode);
    }

    [Fact]
    public async Task Volume_statistics_sum_the_slices_of_a_range()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Upload(client, $"api/analysis/tunnel/{tunnel}/scannedData", "s.xyz", Scan);
        await Seed(site, tunnel, (_, t) => AddContour(t));

        // Range 9 to 11 is four 0.5 m slices. Planned is 4 × 0.5 × 24 = 48 m³, overbreak 2.25 ×
        // 0.5 = 1.125, underbreak 0.25 × 0.5 = 0.125, and actual 48 + 1.125 − 0.125 = 49. The
        // percentages are of planned: 1.125 / 48 = 2.34375 and 0.125 / 48 ≈ 0.26.
        var statistics = await Get(client, $"api/analysis/tunnel/{tunnel}/volumestatistics/9/11");

        // Four 0.5 m slices of the 24 m² contour; the one at 10 holds the scan, 2.25 m² above the
        // roof and two 0.125 m² corners below it.
        Assert.Equal("{\"actualVolumeInCubicMeters\":49.0,\"plannedVolumeInCubicMeters\":48.0,\"overbreakInCubicMeters\":1.125,\"underbreakInCubicMeters\":0.125," +
                     "\"overbreakPercentage\":2.34375,\"underbreakPercentage\":0.2604166666666667}", statistics.GetRawText());
    }

    [Fact]
    public async Task Bolt_report_projects_the_bolts_of_the_range_onto_the_contour()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        // The round at section 30 lies outside the 0 to 20 range, which leaves one bolt.
        await Import(client, site, "q2.xml", Iredes("T1", 30000, Face));
        await Seed(site, tunnel, (_, t) => AddContour(t));

        var bolt = (await Get(client, $"api/analysis/tunnel/{tunnel}/boltreport/0/20")).GetProperty("projectedBolts").EnumerateArray().Single();

        // The bolt of round 10 runs 1.5 m square into the wall 1 m into the round, 1 m below the
        // roof corner: 3 m along the roof and 1 m down the wall from the roof's middle.
        Assert.Equal("{\"startPoint\":{\"section\":11.0,\"x\":-4.0},\"endPoint\":{\"section\":11.0,\"x\":-4.0},\"angleDeviation\":0.0,\"length\":1.5}", bolt.GetRawText());
    }

    [Fact]
    public async Task Site_report_sums_the_tunnels_of_the_site()
    {
        var (client, site, _) = await NewTunnel();
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        await Import(client, site, "q2.xml", Iredes("T1", 14000, Face));

        // The site report gives drilled length as a fraction, 0.14, where the tunnel summary gives
        // 14. A 4 m pull over four days is 1.0 m per day, and there are two booms because holes
        // alternate between booms 1 and 2.
        var report = await Get(client, $"api/analysis/site/{site}/report");

        // 14 m of 100 m drilled; a 4 m pull every four days by a rig with two booms.
        Assert.StartsWith("{\"siteName\":\"S\",\"numberOfTunnels\":1,\"tunnelsCompleted\":0,\"percentOfTotalLengthDrilled\":0.14,\"averageCycleTimeInMinutes\":5760.0," +
                          "\"averageAdvanceRateInMetersPerDay\":1.0,\"machineTypeAdvanceRates\":[{\"numberOfBooms\":2,\"averageAdvanceRateInMetersPerDay\":1.0}]", report.GetRawText());
        // Five Blast holes in each of the two rounds.
        Assert.Equal(10, report.GetProperty("holeSummary")[1].GetProperty("numberOfHoles").GetInt32());
    }

    [Fact]
    public async Task Mwd_colour_settings_of_a_site_give_its_colour_ranges()
    {
        var (client, site, tunnel) = await NewTunnel();
        await Seed(site, tunnel, (s, _) =>
        {
            // Penetration rate gets only a minimum, so its valid range is open above and reported
            // up to double.MaxValue. Its 0 to 10 range comes back as two bands, green to yellow
            // and yellow to red, meeting at 5. Feed pressure gets one explicit colour, so its
            // single band starts and ends blue.
            s.UpdateMwdParameterSettings(MwdParameter.BoomerPenetrationRate, (1d.ToJust(), Maybe<double>.Nothing), new Analysis.Sites.Range(0, 10));
            s.UpdateMwdParameterSettings(MwdParameter.SimbaFeedPressure, (0d.ToJust(), 80d.ToJust()), (new Analysis.Sites.Range(0, 50), new AcColor(0, 0, 255)));
        });

        var settings = (await Get(client, $"api/analysis/site/{site}/mwdcolorsettings")).GetProperty("parameterSettings").EnumerateArray()
            .OrderBy(s => s.GetProperty("parameterIndex").GetInt32()).Select(s => s.GetRawText());

        Assert.Equal(new[]
        {
            "{\"parameterIndex\":0,\"validRange\":{\"min\":1.0,\"max\":1.7976931348623157E+308},\"ranges\":[{\"colorStart\":{\"r\":0,\"g\":255,\"b\":0},\"colorEnd\":{\"r\":255,\"g\":255,\"b\":0}," +
            "\"range\":{\"min\":0.0,\"max\":5.0}},{\"colorStart\":{\"r\":255,\"g\":255,\"b\":0},\"colorEnd\":{\"r\":255,\"g\":0,\"b\":0},\"range\":{\"min\":5.0,\"max\":10.0}}]}",
            "{\"parameterIndex\":102,\"validRange\":{\"min\":0.0,\"max\":80.0},\"ranges\":[{\"colorStart\":{\"r\":0,\"g\":0,\"b\":255},\"colorEnd\":{\"r\":0,\"g\":0,\"b\":255},\"range\":{\"min\":0.0,\"max\":50.0}}]}",
        }, settings);
    }

    [Fact]
    public async Task Analysis_hub_hears_of_rounds_scans_and_summaries_and_streams_the_tunnel_profile()
    {
        var (client, site, tunnel) = await NewTunnel();
        // The client's bearer token is reused for the hub connection.
        var token = client.DefaultRequestHeaders.Authorization!.Parameter;
        // Unbounded, so hub callbacks never wait on the test.
        var messages = Channel.CreateUnbounded<(string Name, JsonElement Info)>();
        await using var hub = _factory.Hub("api/analysis/hub", token);
        foreach (var name in new[] { "OnRoundCreated", "OnProfileScanCreated", "OnTunnelSummaryUpdated" })
        {
            hub.On<JsonElement>(name, info => messages.Writer.TryWrite((name, info)));
        }

        await hub.StartAsync();
        // The 20-second limit makes a missing message cancel the read and fail the test instead of
        // hanging it.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));
        // Messages already read but not yet asked for.
        var unread = new List<(string Name, JsonElement Info)>();
        async Task<JsonElement> Heard(string name)
        {
            // Messages come in any order (the summary update may overtake the round); the first
            // one of this name for this tunnel is taken, the others wait their turn.
            while (!unread.Any(m => m.Name == name && m.Info.GetProperty("tunnelId").GetString() == tunnel))
            {
                // ReadAsync with the timeout token throws once time is up.
                unread.Add(await messages.Reader.ReadAsync(timeout.Token));
            }

            var heard = unread.First(m => m.Name == name && m.Info.GetProperty("tunnelId").GetString() == tunnel);
            unread.Remove(heard);
            return heard.Info;
        }

        // Importing a log should announce both a new round and an updated summary.
        await Import(client, site, "q.xml", Iredes("T1", 10000, Face));
        await Heard("OnRoundCreated");
        await Heard("OnTunnelSummaryUpdated");
        await Upload(client, $"api/analysis/tunnel/{tunnel}/scannedData", "s.xyz", Scan);
        var scanId = (await Heard("OnProfileScanCreated")).GetProperty("scanId").GetString();
        // Posting the round id from the database makes the server announce that round again.
        await client.PostAsJsonAsync("api/analysis/notification/roundcreated", _factory.Scalar("SELECT Id FROM Round WHERE TunnelId = @p0", tunnel));
        await Heard("OnRoundCreated");
        // The same is done for scans, naming the tunnel and the scan ids.
        await client.PostAsJsonAsync("api/analysis/notification/profilescanscreated", new { tunnelId = tunnel, scanIds = new[] { scanId } });
        var notified = await Heard("OnProfileScanCreated");
        // ToListAsync collects every streamed profile until the stream ends, before the asserts
        // run.
        var profiles = await hub.StreamAsync<JsonElement>("GetTunnelProfile", Guid.Parse(tunnel), timeout.Token).ToListAsync(timeout.Token);

        Assert.Equal(scanId, notified.GetProperty("scanId").GetString());
        var point = profiles.Single().GetProperty("points")[3];
        // Scanned coordinates and colour come through the stream unchanged.
        Assert.Equal("{\"geoCoordinate\":{\"x\":0,\"y\":10.2,\"z\":4.5},\"color\":{\"r\":10,\"g\":20,\"b\":30}}", point.GetRawText());
    }

    [Theory]
    [InlineData("q.xml")]
    [InlineData("r.log")]
    [InlineData("p.lg5")]
    [InlineData("s.xyz")]
    public async Task The_same_log_twice_is_added_once(string file)
    {
        var (client, site, tunnel) = await NewTunnel();
        // Scanned points go to the tunnel endpoint, and the other logs go to the site's production
        // log endpoint.
        var (url, bytes) = file == "s.xyz" ? ($"api/analysis/tunnel/{tunnel}/scannedData", Scan) : ($"api/analysis/site/{site}/productionlog", LogFor(file, "T1"));

        var first = await Upload(client, url, file, bytes);
        var second = await Upload(client, url, file, bytes);

        // The second upload is refused; profiler logs and scans report an existing scan, and the
        // others an existing round.
        Assert.Equal((HttpStatusCode.OK, HttpStatusCode.BadRequest), (first.StatusCode, second.StatusCode));
        Assert.Equal(file.EndsWith(".lg5") || file.EndsWith(".xyz") ? "\"ProfileScanAlreadyExists\"" : "\"RoundAlreadyExists\"", await second.Content.ReadAsStringAsync());
        // One row in total across rounds and scans shows that the refused upload left nothing
        // behind.
        Assert.Equal(1L, _factory.Scalar("SELECT (SELECT count(*) FROM Round WHERE TunnelId = @p0) + (SELECT count(*) FROM ProfileScan WHERE TunnelId = @p0)", tunnel));
    }

    private static byte[] LogFor(string file, string tunnel) => file switch
    {
        "q.xml" => Iredes(tunnel, 10000, Face),
        "r.log" => Boomer(tunnel),
        _ => Welneno(tunnel),
    };

    [Theory]
    [InlineData("q.xml")]
    [InlineData("r.log")]
    [InlineData("p.lg5")]
    public async Task Log_naming_no_tunnel_of_the_site_is_not_found(string file)
    {
        var (client, site, _) = await NewTunnel();

        // Each log names T2, which the site lacks.
        var response = await Upload(client, $"api/analysis/site/{site}/productionlog", file, LogFor(file, "T2"));

        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        // Error answers are JSON strings, hence the quotes.
        Assert.Equal("\"NoMatchingTunnelFound\"", await response.Content.ReadAsStringAsync());
    }

    [Theory]
    [InlineData("notes.txt", "T1")]
    [InlineData("h.mwd", "RCS 1.9")]
    [InlineData("plan.xml", "<DRPPlan xmlns='http://www.iredes.org/xml/DrillRig'/>")]
    public async Task Other_file_types_are_refused(string file, string content)
    {
        var (client, site, _) = await NewTunnel();

        // A text file, an .mwd name and an IREDES plan are all refused as production logs.
        var response = await Upload(client, $"api/analysis/site/{site}/productionlog", file, Encoding.UTF8.GetBytes(content));

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Equal("\"FileTypeNotSupported\"", await response.Content.ReadAsStringAsync());
    }

    /// <summary>
    /// Each row needs six fields. A bare carriage return, an unterminated quote, a quote inside a
    /// field, a letter and a comma decimal each fail, and an empty file has no points.
    /// </summary>
    [Theory]
    [InlineData("1 10 2 0 0 0\r1 11 2 0 0 0", "InvalidLineEnding")]
    [InlineData("1 10 2 0 0 \"0", "MissingEndQuote")]
    [InlineData("1 10 2\" 0 0 0", "InvalidCharacter")]
    [InlineData("1 10 x 0 0 0", "InvalidCharacter")]
    [InlineData("1 10 2,5 0 0 0", "InvalidCharacter")]
    [InlineData("1 10 2", "InvalidCsvRowDefinition")]
    [InlineData("1 10 2 0 0 0\n1 11 2 0 0", "InvalidCsvRowDefinition")]
    [InlineData("", "NoPointsFound")]
    public async Task Faulty_scanned_data_is_refused(string content, string error)
    {
        var (client, _, tunnel) = await NewTunnel();

        var response = await Upload(client, $"api/analysis/tunnel/{tunnel}/scannedData", "s.xyz", Encoding.ASCII.GetBytes(content));

        Assert.Equal((HttpStatusCode.BadRequest, $"\"{error}\""), (response.StatusCode, await response.Content.ReadAsStringAsync()));
    }

    /// <summary>
    /// The tunnel line covers sections 0 to 100 inclusive, and anything outside it is BadRequest; a
    /// range given from high to low is still accepted.
    /// </summary>
    [Theory]
    [InlineData("slices/0", HttpStatusCode.OK)]
    [InlineData("slices/100", HttpStatusCode.OK)]
    [InlineData("slices/-0.5", HttpStatusCode.BadRequest)]
    [InlineData("slices/100.5", HttpStatusCode.BadRequest)]
    [InlineData("volumestatistics/100/99", HttpStatusCode.OK)]
    [InlineData("volumestatistics/-1/10", HttpStatusCode.BadRequest)]
    [InlineData("volumestatistics/90/101", HttpStatusCode.BadRequest)]
    public async Task Sections_must_lie_on_the_tunnel_line(string path, HttpStatusCode expected)
    {
        var (client, _, tunnel) = await NewTunnel();

        var response = await client.GetAsync($"api/analysis/tunnel/{tunnel}/{path}");

        Assert.Equal(expected, response.StatusCode);
    }

    [Theory]
    [InlineData("tunnel/" + Unknown + "/summary")]
    [InlineData("tunnel/" + Unknown + "/slices/1")]
    [InlineData("tunnel/" + Unknown + "/profilescan/" + Unknown)]
    [InlineData("site/" + Unknown + "/report")]
    [InlineData("site/" + Unknown + "/mwdcolorsettings")]
    public async Task Unknown_tunnel_or_site_is_not_found(string path)
    {
        // Here NewTunnel only supplies an authenticated client.
        var (client, _, _) = await NewTunnel();

        var response = await client.GetAsync($"api/analysis/{path}");

        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
    }
}
