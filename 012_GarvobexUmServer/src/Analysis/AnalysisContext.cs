/*
 * Entity Framework Core context for the analysis data. It exposes tunnels and sites as queryable
 * sets, and its model is built from one entity configuration class per analysis entity type,
 * registered in AddConfigurations.
 */
using Garvobex.Um.Server.Analysis.EntityConfigurations;
using Garvobex.Um.Server.Analysis.Sites;
using Garvobex.Um.Server.Analysis.Tunnels;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis
{
    public class AnalysisContext : ContextBase<AnalysisContext>
    {
        public DbSet<Tunnel> Tunnels { get; protected set; }
        public DbSet<Site> Sites { get; protected set; }

        /// <summary>
        /// The options and the mediator are passed unchanged to ContextBase; this constructor adds
        /// nothing of its own.
        /// </summary>
        public AnalysisContext(DbContextOptions<AnalysisContext> options, IMediator mediator) : base(options, mediator)
        {
        }

        /// <summary>
        /// Each entity type used here is registered, including types with no DbSet property such as
        /// rounds, holes, contours, scans, sections and MWD logs and settings. Removing a line
        /// drops that configuration from the model this context builds.
        /// </summary>
        protected override void AddConfigurations(ModelBuilder builder)
        {
            builder.ApplyConfiguration(new BoomerMwdHoleConfiguration());
            builder.ApplyConfiguration(new ContourConfiguration());
            builder.ApplyConfiguration(new ContourPointConfiguration());
            builder.ApplyConfiguration(new DrilledHoleConfiguration());
            builder.ApplyConfiguration(new BoomerMwdRoundConfiguration());
            builder.ApplyConfiguration(new SimbaMwdRoundConfiguration());
            builder.ApplyConfiguration(new PlannedHoleConfiguration());
            builder.ApplyConfiguration(new ProfileScanConfiguration());
            builder.ApplyConfiguration(new RoundConfiguration());
            builder.ApplyConfiguration(new SectionConfiguration());
            builder.ApplyConfiguration(new SimbaMwdHoleConfiguration());
            builder.ApplyConfiguration(new SimbaMwdSampleConfiguration());
            builder.ApplyConfiguration(new SiteConfiguration());
            builder.ApplyConfiguration(new TunnelConfiguration());
            builder.ApplyConfiguration(new MwdLogConfiguration());
            builder.ApplyConfiguration(new MwdParameterSettingsConfiguration());
            builder.ApplyConfiguration(new MwdColorRangeConfiguration());
        }
    }
}
