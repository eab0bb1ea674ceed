/*
 * Drives the planning server end to end through HTTP and a SignalR hub. One ServerFactory is
 * shared by every test in the class, so the database and its seeded site persist across tests, and
 * each test checks only the ids it creates or looks up itself. Most tests call LogIn for a client
 * carrying a bearer token, create a tunnel with CreateTunnel, then read it back through the API or
 * straight from SQLite with the factory's Scalar. Request bodies are built as raw JSON text from
 * the constants below, and AssertPoint compares the x, y and z of returned points.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Threading.Channels;
using Microsoft.AspNetCore.SignalR.Client;

namespace Garvobex.Um.Server.Tests;

public class PlanningTests : IClassFixture<ServerFactory>
{
    /// <summary>
    /// A fixed id that the factory does not seed; the theory below expects the server to treat it
    /// as unknown on every route.
    /// </summary>
    private const string Unknown = "00000000-0000-0000-0000-000000000009";
    /// <summary>
    /// One hole from (1, 10, 1) to (1.5, 14, 2); the planned-holes test expects exactly these
    /// coordinates back.
    /// </summary>
    private const string Hole = "{\"startPointInGeoSystem\":{\"x\":1,\"y\":10,\"z\":1},\"endPointInGeoSystem\":{\"x\":1.5,\"y\":14,\"z\":2}}";
    /// <summary>
    /// A two-point tunnel line along y from 0 to 50. Every tunnel CreateTunnel makes uses it, so
    /// the expected site midpoint stays (0, 25, 0) however many tunnels earlier tests added.
    /// </summary>
    private const string Line = "[{\"x\":0,\"y\":0,\"z\":0},{\"x\":0,\"y\":50,\"z\":0}]";

    private readonly ServerFactory _factory;

    public PlanningTests(ServerFactory factory) => _factory = factory;

    /// <summary>
    /// Posts the user name as a JSON string to the login endpoint, reads jwtToken from the reply
    /// and sets it as the client's default bearer header. The token is also returned because the
    /// hub connection has to send it separately.
    /// </summary>
    private async Task<(HttpClient Client, string Token)> LogIn()
    {
        var client = _factory.CreateClient();
        var login = await client.PostAsJsonAsync("api/login", "alice");
        var token = (await login.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("jwtToken").GetString();
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return (client, token);
    }

    private static Task<HttpResponseMessage> Post(HttpClient client, string url, string json) =>
        client.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json"));

    /// <summary>
    /// Posts a tunnel with start section 100, the shared Line and optional drill plans given as raw
    /// JSON. It asserts 200 and returns the body read as a JSON string, which the tests use as the
    /// tunnel id. The name is inserted unescaped, so it must contain no quote or backslash.
    /// </summary>
    private static async Task<string> CreateTunnel(HttpClient client, string name, string drillPlans = "[]")
    {
        var response = await Post(client, $"api/planning/site/{ServerFactory.SiteId}/tunnels",
            $"{{\"tunnelName\":\"{name}\",\"startSection\":100,\"tunnelLine\":{Line},\"drillPlans\":{drillPlans}}}");
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadFromJsonAsync<string>();
    }

    private static async Task<JsonElement> Get(HttpClient client, string url) => await client.GetFromJsonAsync<JsonElement>(url);

    [Fact]
    public async Task Token_from_login_opens_the_site_list()
    {
        var (client, _) = await LogIn();

        var sites = await Get(client, "api/planning/site/sites");

        Assert.Contains(sites.GetProperty("siteInfos").EnumerateArray(), s => s.GetProperty("id").GetString() == ServerFactory.SiteId.ToString());
    }

    [Fact]
    public async Task Created_tunnel_is_listed_under_its_site()
    {
        var (client, _) = await LogIn();
        var id = await CreateTunnel(client, "Listed");

        var tunnels = await Get(client, $"api/planning/site/{ServerFactory.SiteId}/tunnels");

        // Contains is used rather than a count because tunnels from other tests of this class sit
        // under the same site.
        Assert.Contains(tunnels.GetProperty("tunnelInfos").EnumerateArray(), t => t.GetProperty("id").GetString() == id && t.GetProperty("name").GetString() == "Listed");
    }

    [Fact]
    public async Task Site_location_is_the_middle_of_its_tunnel_ends()
    {
        var (client, _) = await LogIn();
        await CreateTunnel(client, "Located");

        var coordinate = (await Get(client, $"api/planning/site/{ServerFactory.SiteId}/location")).GetProperty("coordinate");

        // The ends of Line are (0, 0, 0) and (0, 50, 0), so their middle is (0, 25, 0).
        Assert.Equal(new[] { 0.0, 25.0, 0.0 }, new[] { "x", "y", "z" }.Select(c => coordinate.GetProperty(c).GetDouble()));
    }

    [Fact]
    public async Task Tunnel_geometry_has_its_start_section_and_line()
    {
        var (client, _) = await LogIn();
        var id = await CreateTunnel(client, "Drawn");

        var tunnel = await Get(client, $"api/planning/tunnel/{id}");

        Assert.Equal(100.0, tunnel.GetProperty("startSection").GetDouble());
        // Index 1 is the second point of Line, whose y is 50.
        Assert.Equal(50.0, tunnel.GetProperty("tunnelLine")[1].GetProperty("y").GetDouble());
    }

    [Fact]
    public async Task Planned_holes_come_back_where_they_were_planned()
    {
        var (client, _) = await LogIn();
        var id = await CreateTunnel(client, "Planned", $"[{{\"name\":\"P1\",\"isSimba\":false,\"holes\":[{Hole}]}}]");

        var hole = (await Get(client, $"api/planning/tunnel/{id}/plannedholes")).GetProperty("holes").EnumerateArray().Single();

        AssertPoint(hole.GetProperty("startPoint"), 1, 10, 1);
        AssertPoint(hole.GetProperty("endPoint"), 1.5, 14, 2);
    }

    [Fact]
    public async Task Added_drill_plan_is_stored_for_an_unknown_rig_and_its_id_returned()
    {
        var (client, _) = await LogIn();
        // The first plan is marked isSimba true, while the plan added later sends no rig flag at
        // all.
        var id = await CreateTunnel(client, "Extended", $"[{{\"name\":\"P1\",\"isSimba\":true,\"holes\":[{Hole}]}}]");

        var response = await Post(client, $"api/planning/tunnel/{id}/drillplans", $"{{\"name\":\"P2\",\"holes\":[{Hole}]}}");
        var planId = await response.Content.ReadFromJsonAsync<string>();

        // Scalar reads the stored row directly, bypassing the API; RigFamilyId is compared with
        // the text of Guid.Empty, so the column holds ids as strings.
        Assert.Equal("P2", _factory.Scalar("SELECT Name FROM DrillPlan WHERE Id = @p0", planId));
        Assert.Equal(Guid.Empty.ToString(), _factory.Scalar("SELECT RigFamilyId FROM DrillPlan WHERE Id = @p0", planId));
        // Two holes are expected: one from P1 and one from the added P2, both copies of Hole.
        Assert.Equal(2, (await Get(client, $"api/planning/tunnel/{id}/plannedholes")).GetProperty("holes").GetArrayLength());
    }

    [Fact]
    public async Task Fix_points_linked_to_a_tunnel_are_listed()
    {
        var (client, _) = await LogIn();
        var id = await CreateTunnel(client, "Surveyed");
        var fixPointId = Guid.NewGuid().ToString();
        // The fix point and its link are inserted directly into SQLite rather than through the
        // API; the link row ties the point to the new tunnel through TunnelId.
        _factory.Execute("INSERT INTO FixPoint (Id, Name, CoordinateX, CoordinateY, CoordinateZ) VALUES (@p0, 'FP1', 3.5, 12, 1.25)", fixPointId);
        _factory.Execute("INSERT INTO FixPointLink (Id, FixPointId, TunnelId) VALUES (@p0, @p1, @p2)", Guid.NewGuid().ToString(), fixPointId, id);

        var point = (await Get(client, $"api/planning/tunnel/{id}/fixpoints")).GetProperty("points").EnumerateArray().Single();

        Assert.Equal("FP1", point.GetProperty("name").GetString());
        AssertPoint(point.GetProperty("coordinate"), 3.5, 12, 1.25);
    }

    [Fact]
    public async Task Planning_hub_hears_of_created_and_deleted_tunnels()
    {
        var (client, token) = await LogIn();
        // Both hub handlers write into one unbounded channel, tagged with the event name, so the
        // test can await events one at a time in arrival order.
        var messages = Channel.CreateUnbounded<(string Name, JsonElement Info)>();
        await using var hub = _factory.Hub("api/planning/hub", token);
        hub.On<JsonElement>("OnTunnelCreated", info => messages.Writer.TryWrite(("created", info)));
        hub.On<JsonElement>("OnTunnelDeleted", info => messages.Writer.TryWrite(("deleted", info)));
        // The handlers are registered before StartAsync, so no event sent after the connection
        // opens is missed.
        await hub.StartAsync();
        // Each ReadAsync below uses this token, so a missing event ends the test with a
        // cancellation exception after 20 seconds instead of hanging.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(20));

        var id = await CreateTunnel(client, "Heard");
        var created = await messages.Reader.ReadAsync(timeout.Token);
        // The notification endpoint takes the tunnel id as a JSON string and makes the hub send
        // OnTunnelCreated again; only the id of that second message is checked.
        await Post(client, "api/planning/notification/tunnelcreated", $"\"{id}\"");
        var notified = await messages.Reader.ReadAsync(timeout.Token);
        await Post(client, "api/planning/notification/tunneldeleted", $"\"{id}\"");
        var deleted = await messages.Reader.ReadAsync(timeout.Token);

        // Creating through the API delivers the full info: the tunnel id, its name and its owning
        // site.
        Assert.Equal(("created", id, "Heard", ServerFactory.SiteId.ToString()), (created.Name, created.Info.GetProperty("tunnelId").GetString(), created.Info.GetProperty("tunnelName").GetString(), created.Info.GetProperty("siteId").GetString()));
        Assert.Equal(("created", id), (notified.Name, notified.Info.GetProperty("tunnelId").GetString()));
        Assert.Equal(("deleted", id), (deleted.Name, deleted.Info.GetProperty("tunnelId").GetString()));
    }

    [Fact]
    public async Task Dxf_lines_and_polylines_become_lines_with_their_layers()
    {
        var (client, _) = await LogIn();
        // A minimal DXF ENTITIES section written as group-code and value lines. Code 0 starts an
        // entity and 8 is its layer. For a LINE, 10/20/30 are the start coordinates and 11/21/31
        // the end coordinates. Code 38 is an LWPOLYLINE's elevation, and a POLYLINE's points come
        // as VERTEX entities closed by SEQEND.
        var dxf = string.Join("\n", "0", "SECTION", "2", "ENTITIES",
            "0", "LINE", "8", "Walls", "10", "0", "20", "0", "30", "0", "11", "10", "21", "5", "31", "0",
            "0", "LWPOLYLINE", "8", "Contour", "38", "2.5", "10", "1", "20", "1", "10", "2", "20", "3",
            "0", "POLYLINE", "8", "Axis", "0", "VERTEX", "10", "0", "20", "0", "30", "1", "0", "VERTEX", "10", "5", "20", "5", "30", "2", "0", "SEQEND",
            "0", "ENDSEC", "0", "EOF");

        // The drawing text is sent as a single JSON string.
        var response = await client.PostAsJsonAsync("api/cadimport/parsedxf", dxf);
        var lines = (await response.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("lines").EnumerateArray().ToList();

        Assert.Equal(new[] { "Walls", "Contour", "Axis" }, lines.Select(l => l.GetProperty("layer").GetString()));
        AssertPoint(lines[0].GetProperty("vertices")[1], 10, 5, 0);
        // The LWPOLYLINE vertex gives only x and y (2, 3); its z of 2.5 comes from the elevation
        // in code 38.
        AssertPoint(lines[1].GetProperty("vertices")[1], 2, 3, 2.5);
        // The POLYLINE's second VERTEX carries its own z, giving (5, 5, 2).
        AssertPoint(lines[2].GetProperty("vertices")[1], 5, 5, 2);
    }

    [Fact]
    public async Task Request_without_token_is_refused()
    {
        // A fresh client that skipped LogIn carries no Authorization header.
        var response = await _factory.CreateClient().GetAsync("api/planning/site/sites");

        Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
    }

    /// <summary>
    /// The GUID written out in the BadRequest case equals ServerFactory.SiteId, because attribute
    /// arguments must be compile-time constants. On the real site, a tunnel line with a single
    /// point is refused with 400, while a valid tunnel posted to the unknown site gets 404.
    /// </summary>
    [Theory]
    [InlineData("api/planning/site/" + Unknown + "/tunnels", null, HttpStatusCode.NotFound)]
    [InlineData("api/planning/site/" + Unknown + "/location", null, HttpStatusCode.NotFound)]
    [InlineData("api/planning/tunnel/" + Unknown, null, HttpStatusCode.NotFound)]
    [InlineData("api/planning/tunnel/" + Unknown + "/plannedholes", null, HttpStatusCode.NotFound)]
    [InlineData("api/planning/tunnel/" + Unknown + "/drillplans", "{\"name\":\"P\",\"holes\":[]}", HttpStatusCode.NotFound)]
    [InlineData("api/planning/notification/tunnelcreated", "\"" + Unknown + "\"", HttpStatusCode.NotFound)]
    [InlineData("api/planning/site/" + Unknown + "/tunnels", "{\"tunnelName\":\"T\",\"startSection\":0,\"tunnelLine\":" + Line + ",\"drillPlans\":[]}", HttpStatusCode.NotFound)]
    [InlineData("api/planning/site/9b2f3c1e-5d4a-4e8b-a6f0-1c2d3e4f5a6b/tunnels", "{\"tunnelName\":\"T\",\"startSection\":0,\"tunnelLine\":[{\"x\":0,\"y\":0,\"z\":0}],\"drillPlans\":[]}", HttpStatusCode.BadRequest)]
    [InlineData("api/cadimport/parsedxf", "\"not a drawing\"", HttpStatusCode.BadRequest)]
    public async Task Unknown_ids_and_bad_input_get_error_statuses(string url, string body, HttpStatusCode expected)
    {
        var (client, _) = await LogIn();

        // A null body means a GET; otherwise the body is POSTed as JSON.
        var response = body is null ? await client.GetAsync(url) : await Post(client, url, body);

        Assert.Equal(expected, response.StatusCode);
    }

    private static void AssertPoint(JsonElement point, double x, double y, double z)
    {
        // Precision 6 compares values after rounding to six decimal places, so small
        // floating-point differences from parsing and storage do not fail the test.
        Assert.Equal(x, point.GetProperty("x").GetDouble(), 6);
        Assert.Equal(y, point.GetProperty("y").GetDouble(), 6);
        Assert.Equal(z, point.GetProperty("z").GetDouble(), 6);
    }
}
