/*
 * Configures the global StructureMap container at service start. Assemblies are scanned for
 * default interface-to-class pairings and for Registry subclasses, then explicit registrations set
 * singletons, the logger and the SQL CE database services. Database services are factory lambdas,
 * so the path provider is consulted each time one is resolved, not during setup.
 */
using ValleVex.AcMath;
using ValleVex.Database;
using ValleVex.Database.Upgrading;
using ValleVex.Io;
using ValleVex.Io.Serialization;
using ValleVex.Licensing;
using ValleVex.Logging;
using Atlas.Um.Bul.Common;
using Atlas.Um.Bul.Common.Licensing;
using Atlas.Um.Bul.Entities;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.TeamServerService.Bootstrapper;
using Garvobex.Um.Core;
using StructureMap;
using Serilog;
using ILogger = ValleVex.Logging.ILogger;

// ReSharper disable once CheckNamespace
namespace Atlas.Um.TeamServerService.Bootstrapper
{
	using global::ISqlCeScripting;

	public static class ContainerBootstrapper
	{
		public static void BootstrapStructureMap()
		{
			ObjectFactory.Initialize(x =>
			{
				x.Scan(s =>
				{
					// because the individual assemblies in UMLib are projects, and not nugets - we
					// should add them explicitly for the StructureMap scan (rather than allowing
					// automatic assembly scan)
					s.AssemblyContainingType<UpgradeScriptFactory>();
					s.Assembly("Garvobex.Common.Database");
					s.AssemblyContainingType<ApplicationType>();
					s.AssemblyContainingType<Tunnel>();
					s.AssemblyContainingType<AcPoint>();
					s.AssemblyContainingType<SectionResolver>();

					s.WithDefaultConventions();
					s.TheCallingAssembly();

					// Picks up Registry subclasses in the scanned assemblies, such as
					// RepositoryRegistry.
					s.LookForRegistries();
				});

				x.For<ILicenseHandler>().Singleton().Use<LocalLicenseHandler>();

				// Sets only the singleton lifetime; the concrete gateway comes from the scan's
				// default convention.
				x.For<IFileGateway>().Singleton();

				// Open generic mapping: IXmlFileSerializer<T> resolves to XmlFileSerializer<T> for
				// any T.
				x.For(typeof(IXmlFileSerializer<>)).Use(typeof(XmlFileSerializer<>));

				// CreateLogger runs once, here, and that one instance is handed to every consumer.
				x.For<ILogger>().Singleton().Use(CreateLogger());

				x.For<IGlobals>().Singleton().Use<DefaultGlobals>();
				x.For<IDatabasePathProvider>()
					.Use(cxt => new DatabasePathProvider(cxt.GetInstance<IGlobals>()));

				// The configuration and the engine both take Um10DatabasePath, so they address the
				// same file.
				x.For<ISqlCeDatabaseConfiguration>()
					.Use(cxt => new SqlCeDatabaseConfiguration(cxt.GetInstance<IDatabasePathProvider>().Um10DatabasePath));

				x.For<ISqlCeEngine>().Use(cxt =>
					new ValleVex.Database.SqlCe4Engine(cxt.GetInstance<IDatabasePathProvider>().Um10DatabasePath));
				x.For<ISqlCeScriptingFactory>().Use<SqlCeScriptingFactory>();
				x.For<IForeignKeyController>().Use<SqliteForeignKeyController>();
				x.For<IUpgradeScriptProvider>().Use<SqlCeUmUpgradeScriptProvider>();
				x.For<IUpgradeActionProvider>().Use<SqlCeUmUpgradeActionProvider>();
			});
		}

		private static ILogger CreateLogger()
		{
			// Settings are read twice, once without a key prefix and once with the console prefix.
			return new SeriLogger(new LoggerConfiguration()
				.ReadFrom.AppSettings()
				.ReadFrom.AppSettings("console")
				.CreateLogger());
		}
	}
}
