/*
 * Handles a create-tunnel command. It loads the site by id, creates the tunnel on it and attaches
 * each drill plan from the command, then saves and returns the new tunnel's id. A missing site
 * returns SiteNotFound before anything changes.
 */
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Planning;

public class CreateTunnelHandler : ICreateTunnelHandler
{
    private readonly PlanningContext _planningContext;

    public CreateTunnelHandler(PlanningContext planningContext)
    {
        _planningContext = planningContext;
    }

    public async Task<Result<System.Guid>> Handle(CreateTunnel.CreateTunnelCommand command)
    {
        // SingleOrDefaultAsync throws if more than one site matches the id.
        var site = await _planningContext.Sites
                                         .AsQueryable()
                                         .SingleOrDefaultAsync(x => x.Id == command.SiteId);
        if (site is null) {
            return Result<System.Guid>.Error(Error.SiteNotFound);
        }

        var tunnel = site.CreateTunnel(
            command.TunnelName,
            command.TunnelLine);

        foreach (var (name, rigFamily, holes) in command.DrillPlans) {
            tunnel.AddDrillPlan(name, rigFamily, holes.ToList());
        }

        // One save stores the tunnel and its drill plans together.
        await _planningContext.SaveChangesAsync();

        return tunnel.Id.ToOk();
    }
}
