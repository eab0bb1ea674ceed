/*
 * Configures StructureMap's static ObjectFactory container for the administration tool. Assemblies
 * are scanned so interfaces resolve by convention, and then explicit registrations set lifecycles
 * and build the database, logging, licensing and dialog services. BootstrapStructureMap has to run
 * before anything is resolved from ObjectFactory.
 */
using ValleVex.Database;
using ValleVex.Database.Upgrading;
using ValleVex.Io.Serialization;
using ValleVex.Logging;
using ValleVex.ManagerUtils;
using ValleVex.Threading;
using ValleVex.Wpf.Controls.OpenFolderDialog;
using Atlas.Um.Bul.Common;
using Atlas.Um.Bul.Common.Licensing;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.Bul.Persistence.Interfaces;
using Atlas.Um.Bul.Persistence.StructureMap;
using Atlas.Um.TeamServerAdministration.EditServerSettings;
using Atlas.Um.TeamServerAdministration.ProgressbarDialog;
using Atlas.Um.TeamServerAdministration.Settings;
using Atlas.Um.TeamServerService;
using Atlas.Um.TeamServerService.Backup;
using Garvobex.Um.Core;
using Serilog;
using StructureMap;
using ILogger = ValleVex.Logging.ILogger;

namespace Atlas.Um.TeamServerAdministration.Bootstrapper
{
    public static class ContainerBootstrapper
    {
        public static void BootstrapStructureMap()
        {
            ObjectFactory.Initialize(x =>
            {
                x.Scan(s =>
                {
                    s.AssemblyContainingType<ILogger>();
                    s.AssemblyContainingType<IAreaRepository>();
                    s.AssemblyContainingType<IErrorReporter>();
                    s.AssemblyContainingType<IUpgradeScriptFactory>();
                    s.AssemblyContainingType<ISelectFolderDialog>();
                    s.AssemblyContainingType<ISectionResolver>();
                    s.TheCallingAssembly();
                    // The repository convention is added before the default one, and both are
                    // applied to the types found in every scanned assembly, including the calling
                    // assembly.
                    s.With(new DatabaseRepositoryConvention());
                    s.WithDefaultConventions();
                });

                x.For<ILicenseHandler>().Singleton().Use<LocalLicenseHandler>();
                // The lambda runs on the first resolution, and Singleton() keeps that result,
                // which is the shared InvokeHandlerSingleton.Instance.
                x.For<IInvokeHandler>().Singleton().Use(() => GetInvokeHandler());

                // Unlike the registrations around it, this one has no Singleton(), so the
                // container builds a new dialog on resolution, with a directory validator resolved
                // from the container.
                x.For<ISelectFolderDialog>().Use(context => 
                    new SelectFolderDialog(context.GetInstance<ValleVex.Utils.IDirectoryValidator>()));

                // CreateLogger() runs right here while the container is being configured, so
                // Serilog reads its settings from the application's appSettings once, before any
                // resolution.
                x.For<ILogger>().Singleton().Use(CreateLogger());
                x.For(typeof(IXmlFileSerializer<>)).Use(typeof(XmlFileSerializer<>));
                x.For<IGlobals>().Singleton().Use<DefaultGlobals>();

                x.For<IUpgradeScriptProvider>().Use<SqlCeUmUpgradeScriptProvider>();
                x.For<IUpgradeActionProvider>().Use<SqlCeUmUpgradeActionProvider>();
                // Both SQL CE registrations read Um10DatabasePath from IDatabasePathProvider when
                // an instance is built, not when the container is configured.
                x.For<ISqlCeDatabaseConfiguration>()
                    .Use(cxt => new SqlCeDatabaseConfiguration(cxt.GetInstance<IDatabasePathProvider>().Um10DatabasePath));
                x.For<ISqlCeEngine>()
                    .Use(cxt => new SqlCe4Engine(cxt.GetInstance<IDatabasePathProvider>().Um10DatabasePath));

                x.For<IForeignKeyController>().Use<SqliteForeignKeyController>();
            });
        }

        private static IInvokeHandler GetInvokeHandler()
        {
            return InvokeHandlerSingleton.Instance;
        }

        private static ILogger CreateLogger()
        {
            return new Bul.Common.SeriLogger(new Serilog.LoggerConfiguration()
                .ReadFrom.AppSettings()
                .CreateLogger());
        }
    }
}
