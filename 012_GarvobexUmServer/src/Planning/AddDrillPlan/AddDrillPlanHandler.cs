/*
 * Adds a drill plan to a stored tunnel and returns the new plan's id, or TunnelNotFound when no
 * tunnel has that id.
 */
namespace Garvobex.Um.Server.Planning.AddDrillPlan
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Garvobex.Um.Core;
    using Microsoft.EntityFrameworkCore;

    public class AddDrillPlanHandler : IAddDrillPlanHandler
    {
        private readonly PlanningContext _context;
        public AddDrillPlanHandler(PlanningContext context)
        {
            _context = context;
        }

        public async Task<Result<Guid>> Handle(AddDrillPlanCommand command)
        {
            // DrillPlans is loaded eagerly so the collection is complete before the new plan is
            // appended and read back.
            var tunnel = await _context.Tunnels.Include(t => t.DrillPlans).FirstOrDefaultAsync(t => t.Id == command.TunnelId);
            if (tunnel == null) { return Result<Guid>.Error(Error.TunnelNotFound); }

            // The command has no rig family, so Unknown is passed; ToList materializes the hole
            // lines once.
            tunnel.AddDrillPlan(command.Name, RigFamily.Unknown, command.HoleLines.ToList());

            await _context.SaveChangesAsync();

            return tunnel.DrillPlans.Last().Id.ToOk();
        }
    }
}
