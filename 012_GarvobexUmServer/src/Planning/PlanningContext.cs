/*
 * The EF Core context for planning data. It exposes sites and tunnels as queryable sets and
 * registers the entity configurations that map them and their related entities, such as drill
 * plans, holes, events, fix points, contours and levels. The mediator is passed on to the base
 * context.
 */
using MediatR;

using Microsoft.EntityFrameworkCore;

using Garvobex.Um.Server.Planning.EntityConfigurations;

namespace Garvobex.Um.Server.Planning;

public class PlanningContext : ContextBase<PlanningContext>
{
    public PlanningContext(DbContextOptions<PlanningContext> options, IMediator mediator)
        : base(options, mediator)
    {
    }

    public DbSet<Site> Sites { get; protected set; }

    public DbSet<Tunnel> Tunnels { get; protected set; }

    /// <summary>
    /// A configuration applies only if it is registered here.
    /// </summary>
    protected override void AddConfigurations(ModelBuilder builder)
    {
        builder.ApplyConfiguration(new SiteConfiguration());
        builder.ApplyConfiguration(new TunnelConfiguration());
        builder.ApplyConfiguration(new DrillPlanConfiguration());
        builder.ApplyConfiguration(new DrillPlanHoleConfiguration());
        builder.ApplyConfiguration(new TunnelEventConfiguration());
        builder.ApplyConfiguration(new FixPointConfiguration());
        builder.ApplyConfiguration(new ContourConfiguration());
        builder.ApplyConfiguration(new ContourPointConfiguration());
        builder.ApplyConfiguration(new LevelConfiguration());
    }
}
