/*
 * Starts the team server by bootstrapping the StructureMap container, setting the shared session
 * factory from database initialization, creating one service instance and running it inside a
 * generic host. The container must be bootstrapped before any ObjectFactory lookup. The service is
 * built once, before the host exists, and the hosted wrapper only forwards start to it.
 */
using System.Threading;
using System.Threading.Tasks;
using Atlas.Um.Bul.Persistence.Infrastructure;
using Atlas.Um.TeamServerService.Bootstrapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ObjectFactory = StructureMap.ObjectFactory;

namespace Atlas.Um.TeamServerService
{
    public interface ITeamServerServiceFactory
    {
        ITeamServerService Create();
    }

    public static class Program
    {
        /// <summary>
        /// Runs as a Windows service where started as one, else as a console process until Ctrl+C.
        /// </summary>
        public static void Main(string[] args)
        {
            ContainerBootstrapper.BootstrapStructureMap();
            SessionFactorySingleton.Factory = ObjectFactory.GetInstance<DatabaseInitializer>().InitializeDatabase();
            var service = ObjectFactory.GetInstance<ITeamServerServiceFactory>().Create();

            Host.CreateDefaultBuilder(args)
                .UseWindowsService()
                .ConfigureServices(services => services.AddHostedService(_ => new HostedTeamServerService(service)))
                .Build()
                .Run();
        }

        private class HostedTeamServerService : IHostedService
        {
            private readonly ITeamServerService _service;

            public HostedTeamServerService(ITeamServerService service)
            {
                _service = service;
            }

            /// <summary>
            /// Run is called synchronously, so host startup waits until Run returns.
            /// </summary>
            public Task StartAsync(CancellationToken cancellationToken)
            {
                _service.Run();
                return Task.CompletedTask;
            }

            /// <summary>
            /// Stopping the host does not signal the service, and this method only returns a
            /// completed task.
            /// </summary>
            public Task StopAsync(CancellationToken cancellationToken)
            {
                return Task.CompletedTask;
            }
        }
    }
}
