/*
 * Hosts the real server in memory for the tests, with its database pointed at a fresh SQLite file
 * for each factory instance. CreateHostBuilder overrides the connection string. CreateHost builds
 * the schema and seeds the site once the host exists. Execute and Scalar reach the same file
 * directly, and Dispose removes it.
 */
using Garvobex.Um.Server;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;

namespace Garvobex.Um.Server.Tests;

/// <summary>
/// The server as Program builds it, on a temporary SQLite file that the start gives the schema
/// and this factory one site.
/// </summary>
public sealed class ServerFactory : WebApplicationFactory<Program>
{
    public static readonly Guid SiteId = Guid.Parse("9b2f3c1e-5d4a-4e8b-a6f0-1c2d3e4f5a6b");

    /// <summary>
    /// A new GUID in the file name keeps each factory's database apart; Dispose gets the path back
    /// by stripping the Data Source= prefix.
    /// </summary>
    public string ConnectionString { get; } = $"Data Source={Path.Combine(Path.GetTempPath(), $"um-server-{Guid.NewGuid():N}.db")}";

    protected override IHostBuilder CreateHostBuilder() =>
        Program.CreateHostBuilder([], new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json")).Build())
            .ConfigureAppConfiguration(c => c.AddInMemoryCollection(new Dictionary<string, string> { ["ConnectionStrings:Database"] = ConnectionString }));

    protected override IHost CreateHost(IHostBuilder builder)
    {
        var host = base.CreateHost(builder);
        // The schema has to exist before the site row can be inserted.
        Program.CreateSchemaIfEmpty(host);
        Execute("INSERT INTO Site (Id, Name) VALUES (@p0, 'Demo site')", SiteId.ToString());
        return host;
    }

    public void Execute(string sql, params object[] values)
    {
        using var connection = new SqliteConnection(ConnectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        for (var i = 0; i < values.Length; i++)
        {
            // Values bind by position to @p0, @p1 and so on, matching the names the tests write in
            // their SQL.
            command.Parameters.AddWithValue("@p" + i, values[i]);
        }

        command.ExecuteNonQuery();
    }

    public object Scalar(string sql, string value)
    {
        using var connection = new SqliteConnection(ConnectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.Parameters.AddWithValue("@p0", value);
        return command.ExecuteScalar();
    }

    /// <summary>
    /// A SignalR connection to one of the server's hubs, through the test server, with the token.
    /// </summary>
    public HubConnection Hub(string path, string token) => new HubConnectionBuilder()
        .WithUrl(new Uri(Server.BaseAddress, path), o =>
        {
            // Every hub request goes through the test server's in-memory handler; long polling
            // needs only plain HTTP requests, which that handler serves.
            o.HttpMessageHandlerFactory = _ => Server.CreateHandler();
            o.AccessTokenProvider = () => Task.FromResult(token);
            o.Transports = HttpTransportType.LongPolling;
        })
        .Build();

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        // Pooled SQLite connections could keep the file open, so they are cleared before the file
        // is deleted.
        SqliteConnection.ClearAllPools();
        File.Delete(ConnectionString.Substring("Data Source=".Length));
    }
}
