/*
 * Declares the add drill plan handler; a successful Result carries a Guid.
 */
namespace Garvobex.Um.Server.Planning.AddDrillPlan;
public interface IAddDrillPlanHandler
{
    Task<Result<Guid>> Handle(AddDrillPlanCommand command);
}
