/*
 * Configures the ASP.NET Core host for the server: ConfigureServices fills the container and
 * Configure then builds the request pipeline from those services. ConfigureServices registers two
 * SQLite contexts, a localhost CORS policy, the feature handlers and helpers, MVC controllers with
 * Newtonsoft JSON, MediatR, JWT bearer authentication and SignalR. Configure orders the middleware
 * so that static files, CORS, logging, routing, compression and authentication run before the
 * endpoints. All controllers and both SignalR hubs require an authenticated user. Bearer tokens
 * are taken from the Authorization header, or from the access_token query value on the two hub
 * paths.
 */
using Garvobex.Um.Server.Analysis.ExternalNotification;

using MediatR;

using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;

using System;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.IdentityModel.Tokens;
using Microsoft.AspNetCore.Mvc;
using Garvobex.Um.Server.Analysis.Sites.GetSiteReport;
using Garvobex.Um.Server.Analysis;
using Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetDrilledHoleOutlines;
using Microsoft.AspNetCore.SignalR;
using Garvobex.Um.Server.Planning.Sites.GetSites;
using Garvobex.Um.Server.Planning.Sites.GetTunnels;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummary;
using Garvobex.Um.Server.Analysis.Tunnels.GetBoltReport;
using Garvobex.Um.Server.Analysis.Tunnels.GetSlice;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnel;
using Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings;
using ValleVex.Csv;
using ValleVex.Utils;
using ValleVex;
using Garvobex.Um.Server.Analysis.Sites.ImportProductionLog;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels.GetRoundHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetMwd;
using Garvobex.Um.Server.Analysis.Tunnels.GetRounds;
using Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData;
using Garvobex.Um.Server.Analysis.Tunnels.GetScannedSections;
using Garvobex.Um.Server.Analysis.Tunnels;
using Garvobex.Um.Server.Planning.GetPlannedHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetDrilledSections;
using Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport;
using Garvobex.Um.Server.Analysis.Tunnels.GetProfileScan;
using Garvobex.Um.Server.Planning.AddDrillPlan;
using Garvobex.Um.Server.Planning.GetFixPoints;
using Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics;
using Garvobex.Um.Server.Planning.GetTunnel;
using Garvobex.Um.Server.Planning.Sites.GetSiteLocation;
using Garvobex.Um.Server.Analysis.Tunnels.GetTunnelProfile;
using Garvobex.Um.Server.Authentication;
using System.Threading.Tasks;
using IxMilia.Dxf;
using Microsoft.AspNetCore.Authentication.JwtBearer;

namespace Garvobex.Um.Server
{
    public class Startup
    {
        /// <summary>
        /// Host configuration, read for the Authentication section and the Database connection
        /// string.
        /// </summary>
        private readonly IConfiguration _config;

        public Startup(IConfiguration config)
        {
            _config = config;
        }

        public void ConfigureServices(IServiceCollection services)
        {
            // Protected virtual, so a derived Startup can register the two contexts differently
            // while keeping everything else.
            ConfigureDatabaseServices(services);

            // The policy name must match the string passed to UseCors in Configure. Credentials
            // are allowed, so origins have to be listed explicitly, because ASP.NET Core rejects
            // AllowAnyOrigin combined with AllowCredentials.
            services.AddCors(o => o.AddPolicy("AllowSpecificOrigin", builder =>
            {
                // Note! This configuration is probably not secure in production, see https://docs.microsoft.com/en-us/aspnet/core/security/cors?view=aspnetcore-3.1
                builder.WithOrigins("http://localhost:8080", "http://127.0.0.1:8080")
                       .AllowAnyHeader()
                       .AllowAnyMethod()
                       .AllowCredentials();
            }));

            // Transient registrations create a new instance on every resolution. The singletons
            // (tunnel summary cache, site advance rate aggregator, hole summary aggregator,
            // machine type calculator) live for the whole app and are shared by concurrent
            // requests. Some types are fully qualified because names clash:
            // IGetPlannedHolesHandler exists in both Analysis.Tunnels.GetPlannedHoles and
            // Planning.GetPlannedHoles, and GetTunnel exists in both areas. GetRoundHolesHandler
            // and GetRoundsHandler are registered as themselves, so they must be requested by
            // their concrete types.
            services.AddTransient<Garvobex.Um.Server.Planning.GetTunnel.IGetTunnelHandler, Garvobex.Um.Server.Planning.GetTunnel.GetTunnelHandler>()
                .AddTransient<IGetBoltReportHandler, GetBoltReportHandler>()
                .AddTransient<IGetTunnelSummaryHandler, GetTunnelSummaryHandler>()
                .AddTransient<IGetMwdHandler, GetMwdHandler>()
                .AddTransient<IGetTunnelProfileHandler, GetTunnelProfileHandler>()
                .AddTransient<GetRoundHolesHandler, GetRoundHolesHandler>()
                .AddTransient<GetRoundsHandler, GetRoundsHandler>()
                .AddTransient<IGetDrilledSectionsHandler, GetDrilledSectionsHandler>()
                .AddTransient<IGetDrilledHolesHandler, GetDrilledHolesHandler>()
                .AddTransient<IGetDrilledHoleOutlinesHandler, GetDrilledHoleOutlinesHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles.IGetPlannedHolesHandler, Garvobex.Um.Server.Analysis.Tunnels.GetPlannedHoles.GetPlannedHolesHandler>()
                .AddTransient<Garvobex.Um.Server.Planning.GetPlannedHoles.IGetPlannedHolesHandler, Garvobex.Um.Server.Planning.GetPlannedHoles.GetPlannedHolesHandler>()
                .AddTransient<Garvobex.Um.Server.Planning.Sites.GetSites.IGetSitesHandler, Garvobex.Um.Server.Planning.Sites.GetSites.GetSitesHandler>()
                .AddTransient<Garvobex.Um.Server.Planning.Sites.GetTunnels.IGetTunnelsHandler, Garvobex.Um.Server.Planning.Sites.GetTunnels.GetTunnelsHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport.IGetTunnelSummaryReportHandler, Garvobex.Um.Server.Analysis.Tunnels.GetTunnelSummaryReport.GetTunnelSummaryReportHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics.IGetVolumeStatisticsHandler, Garvobex.Um.Server.Analysis.Tunnels.GetVolumeStatistics.GetVolumeStatisticsHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData.IImportScannedDataHandler, Garvobex.Um.Server.Analysis.Tunnels.ImportScannedData.ImportScannedDataHandler>()
                .AddTransient<IAddDrillPlanHandler, AddDrillPlanHandler>()
                .AddSingleton<ITunnelSummaryCache, InMemoryTunnelSummaryCache>()
                .AddTransient<Garvobex.Um.Core.IFileTypeEstablisher, Garvobex.Um.Core.FileTypeEstablisher>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.IIredesQualityLogParser, Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.IredesQualityLogParser>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.IImportProductionLogHandler, Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.ImportProductionLogHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings.IGetMwdColorSettingsHandler, Garvobex.Um.Server.Analysis.Sites.GetMwdColorSettings.GetMwdColorSettingsHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.IImportBoomerQualityLogHandler, Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.ImportBoomerQualityLogHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.IImportIredesQualityLogHandler, Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.ImportIredesQualityLogHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.IImportWelnenoProfileLogHandler, Garvobex.Um.Server.Analysis.Sites.ImportProductionLog.ImportWelnenoProfileLogHandler>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.GetSiteReport.IGetSiteReportHandler, Garvobex.Um.Server.Analysis.Sites.GetSiteReport.GetSiteReportHandler>()
                .AddSingleton<Garvobex.Um.Server.Analysis.Sites.GetSiteReport.ISiteAverageAdvanceRateAggregator, Garvobex.Um.Server.Analysis.Sites.GetSiteReport.SiteAverageAdvanceRateAggregator>()
                .AddTransient<Garvobex.Um.Server.Analysis.Sites.GetSiteReport.ISiteAverageRoundCycleTimeAggregator, Garvobex.Um.Server.Analysis.Sites.GetSiteReport.SiteAverageRoundCycleTimeAggregator>()
                .AddTransient<ITunnelSummaryService, TunnelSummaryService>()
                .AddSingleton<IHoleSummaryAggregator, HoleSummaryAggregator>()
                .AddTransient<IBoltReportGenerator, BoltReportGenerator>()
                .AddTransient<IGetTunnelCompletionHandler, GetTunnelCompletionHandler>()
                .AddTransient<ITunnelCompletionEstimator, TunnelCompletionEstimator>()
                .AddTransient<IPullLengthCalculator, PullLengthCalculator>()
                .AddTransient<IProfileSliceProvider, ProfileSliceProvider>()
                .AddTransient<IMwdSlicingSettingFactory, MwdSlicingSettingFactory>()
                .AddTransient<IGetSliceHandler, GetSliceHandler>()
                .AddTransient<IReportBuilder, SpreadSheetDocumentBuilder>()
                .AddTransient<ITunnelSummaryReportCreator, TunnelSummaryReportCreator>()
                .AddTransient<IScannedDataImporter, XyzFileImporter>()
                .AddTransient<IProfileScansCreatedNotificationHandler, ProfileScansCreatedNotificationHandler>()
                .AddTransient<IRoundCreatedNotificationHandler, RoundCreatedNotificationHandler>()
                .AddTransient<IGetScannedSectionsHandler, GetScannedSectionsHandler>()
                .AddTransient<Garvobex.Um.Server.Planning.ICreateTunnelHandler, Garvobex.Um.Server.Planning.CreateTunnelHandler>()
                .AddTransient<Garvobex.Um.Server.Planning.ExternalNotification.ITunnelDeletedNotificationHandler, Garvobex.Um.Server.Planning.ExternalNotification.TunnelDeletedNotificationHandler>()
                .AddTransient<ISettingsProvider, SettingsProvider>()
                .AddTransient<Garvobex.Um.Server.Planning.ExternalNotification.ITunnelCreatedNotificationHandler, Garvobex.Um.Server.Planning.ExternalNotification.TunnelCreatedNotificationHandler>()
                .AddTransient<ITimeService, TimeService>()
                .AddTransient<IArcSplitter, ArcSplitter>()
                .AddTransient<IContourSplitSettings, ContourSplitSettings>()
                .AddTransient<ITranslator, Translator>()
                .AddTransient<IGetFixPointsHandler, GetFixPointsHandler>()
                .AddTransient<IGetSiteLocationHandler, GetSiteLocationHandler>()
                .AddTransient<ICsvLexer, CsvLexer>()
                .AddTransient<ICsvParser, CsvParser>()
                .AddTransient<IGetProfileScanHandler, GetProfileScanHandler>()
                .AddSingleton<IMachineTypeAverageAdvanceRateCalculator, MachineTypeAverageAdvanceRateCalculator>();


            // Note: While we use a JsonConverter to convert enumerations to strings,
            // the main reason for doing this is not readability, but to avoid a subtle exception
            //
            // This exception happens if we fx. enable debug-mode for a service that serializes enumerations
            // , the Json serialization mechanism will then ignore the defined JsonConverter in HttpConfiguration
            // and serialize the enumerations using int instead of string..
            //
            // For us this is a problem since we DO have other servers that are built with TS and that therefore expect
            // the enumeration to be serialized as strings.
            services.AddControllers().AddNewtonsoftJson(o =>
            {
                // Enum values are written as their names, for example "Name" rather than 0.
                o.SerializerSettings.Converters.Add(new Newtonsoft.Json.Converters.StringEnumConverter());
                // Newtonsoft uses the first converter in this list whose CanConvert accepts the
                // type, so converter order matters if both could match.
                o.SerializerSettings.Converters.Add(new MaybeJsonSerializer());
            });

            IConfigurationSection authenticationSection = _config.GetSection("Authentication");
            // Binds the section to AuthenticationOptions, so other services can inject it through
            // IOptions.
            services.Configure<AuthenticationOptions>(authenticationSection);
            // Scans this assembly for MediatR request and notification handlers and registers
            // them.
            services.AddMediatR(Assembly.GetAssembly(typeof(Startup)));

            services.AddResponseCompression();
            // Registers the services that directory browsing middleware depends on.
            services.AddDirectoryBrowser();

            // The same section is read directly here, because the options system isn't usable
            // until the container is built. If the section or Secret is missing, this or the next
            // line throws and startup stops.
            var appSetting = authenticationSection.Get<AuthenticationOptions>();
            // The secret's ASCII bytes become the symmetric key that every incoming token's
            // signature is checked against.
            var key = Encoding.ASCII.GetBytes(appSetting.Secret);

            services.AddAuthentication(x =>
            {
                // Both defaults are Bearer, so RequireAuthorization authenticates with JWT and
                // answers unauthenticated requests with a 401 challenge.
                x.DefaultAuthenticateScheme = "Bearer";
                x.DefaultChallengeScheme = "Bearer";
            })
            .AddJwtBearer(x =>
            {
                x.RequireHttpsMetadata = false;
                // Keeps the raw token in the authentication properties, so it can be read back
                // later in the request.
                x.SaveToken = true;
                // Only the signature, and the lifetime checked by default, are validated. Issuer
                // and audience are not.
                x.TokenValidationParameters = new TokenValidationParameters
                {
                    ValidateIssuerSigningKey = true,
                    IssuerSigningKey = new SymmetricSecurityKey(key),
                    ValidateIssuer = false,
                    ValidateAudience = false,

                    // set clockskew to zero so tokens expire exactly at token expiration time (instead of 5 minutes later)
                    ClockSkew = TimeSpan.Zero,
                };

                //Allow user token when connecting using signalr since this cant go in body
                x.Events = new JwtBearerEvents
                {
                    OnMessageReceived = context =>
                    {
                        // Browser WebSocket and server-sent-event connections can't set an
                        // Authorization header, so hub clients send the token in the query string.
                        var accessToken = context.Request.Query["access_token"];

                        var path = context.HttpContext.Request.Path;

                        // StartsWithSegments matches whole segments: "/api/analysis/hub/negotiate"
                        // matches, but "/api/analysis/hubs" does not. These paths must stay in
                        // step with the MapHub routes in Configure.
                        bool isSignalrHub = path.StartsWithSegments("/api/planning/hub") || path.StartsWithSegments("/api/analysis/hub");

                        // Outside the hubs a query token is ignored, and when no token is set here
                        // the handler falls back to the Authorization header. For example,
                        // "/api/planning/hub?access_token=abc" authenticates with "abc".
                        if (!string.IsNullOrEmpty(accessToken) && isSignalrHub)
                        {
                            context.Token = accessToken;
                        }

                        return Task.CompletedTask;
                    }
                };
            });

            // Detailed errors send server exception messages to hub clients.
            services.AddSignalR(o => o.EnableDetailedErrors = true)
                .AddJsonProtocol();

        }


        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())

            {
                // Shows full exception details in responses, but only in the Development
                // environment.
                app.UseDeveloperExceptionPage();
            }

            // Serves default and static files and ends those requests here, before routing and
            // authentication run, so these files need no token.
            app.UseFileServer();

            // Must name the policy registered in ConfigureServices.
            app.UseCors("AllowSpecificOrigin");

            // Logs only requests that get past the file server, so static file hits are not logged
            // here.
            app.UseSerilogRequestLogging();

            // Selects the endpoint, so the authorization middleware after it can read that
            // endpoint's metadata.
            app.UseRouting();

            // Compresses responses produced later in the pipeline; static files served above are
            // not compressed by it.
            app.UseResponseCompression();

            // Authentication must come before authorization, and both must sit between UseRouting
            // and UseEndpoints for the endpoint policies to apply.
            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                // Hub routes are written without a leading slash, which routing treats the same as
                // "/api/planning/hub", the path checked in OnMessageReceived.
                endpoints.MapHub<Planning.SiteHub>("api/planning/hub")
                 .RequireAuthorization();
                endpoints.MapHub<Analysis.SiteHub>("api/analysis/hub")
                 .RequireAuthorization();

                // Every controller action requires an authenticated user under the default policy.
                endpoints.MapControllers()
                 .RequireAuthorization();
            });
        }

        protected virtual void ConfigureDatabaseServices(IServiceCollection services)
        {
            // A shared local function, so both contexts use the same SQLite connection string.
            // With split queries, EF Core loads each Include in its own SQL query instead of a
            // single joined one.
            void GetOptions(DbContextOptionsBuilder options) => options.UseSqlite(_config.GetConnectionString("Database"),
                o =>
                    o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery));

            // Both contexts point at the same database, and AddDbContext gives each one a scoped
            // lifetime, one instance per request.
            services.AddDbContext<Analysis.AnalysisContext>(GetOptions);
            services.AddDbContext<Planning.PlanningContext>(GetOptions);
        }
    }
}
