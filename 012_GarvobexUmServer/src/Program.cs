/*
 * Starts the server in a fixed order: read appsettings.json, build the Serilog logger from it,
 * build the host, create the schema if the database is empty, then run the host until it stops. An
 * exception from the host steps is logged as fatal and not rethrown. The log is flushed on every
 * exit path. The host is also set up to run as a Windows service.
 */
using System;
using ValleVex.Utils;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;
using Serilog.Settings.Configuration;

namespace Garvobex.Um.Server
{
	public class Program
	{
		public static void Main(string[] args)
		{
			// The file is required (false) and reloads on change (true). A missing file throws
			// here, outside the try block.
			IConfigurationRoot configuration = new ConfigurationBuilder()
				.AddJsonFile("appsettings.json", false, true)
				.Build();

			Log.Logger = new LoggerConfiguration()
				.ReadFrom.Configuration(configuration, ConfigurationAssemblySource.AlwaysScanDllFiles)
				.CreateLogger();

			try
			{
				Log.Information("Starting up");
				var host = CreateHostBuilder(args, configuration).Build();
				// This must come after Build, so that the service provider exists, and before Run,
				// which blocks until shutdown.
				CreateSchemaIfEmpty(host);
				host.Run();
			}
			catch (Exception ex)
			{
				Log.Fatal(ex, "Application start-up failed");
			}
			finally
			{
				Log.CloseAndFlush();
			}
		}
		
		public static IHostBuilder CreateHostBuilder(string[] args, IConfigurationRoot configuration) =>
			Host.CreateDefaultBuilder(args)
				.UseSerilog()
				.ConfigureWebHostDefaults(webBuilder => webBuilder
					.UseConfiguration(configuration)
					.UseStartup<Startup>())
				.UseWindowsService();

		/// <summary>
		/// Runs schema.sql, shipped beside the program, on a database that has no tables yet; both
		/// contexts share that one database.
		/// </summary>
		public static void CreateSchemaIfEmpty(IHost host)
		{
			using var scope = host.Services.CreateScope();
			var connection = scope.ServiceProvider.GetRequiredService<Planning.PlanningContext>().Database.GetDbConnection();
			connection.Open();
			using var command = connection.CreateCommand();
			// The query reads sqlite_master, so the context's connection must point at a SQLite
			// database.
			command.CommandText = "SELECT count(*) FROM sqlite_master WHERE type = 'table'";
			// SQLite returns count(*) as a 64-bit integer, hence the cast to long. Any existing
			// table, whatever it is, skips the script.
			if ((long)command.ExecuteScalar() == 0)
			{
				// The whole file is sent as one command text, so the script can hold several
				// statements.
				command.CommandText = System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "schema.sql"));
				command.ExecuteNonQuery();
			}
		}
	}
}
