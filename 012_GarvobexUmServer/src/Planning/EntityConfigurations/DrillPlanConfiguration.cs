/*
 * Configures DrillPlan in three parts: six columns declared by name with defaults, the rig family
 * mapping through HasRigFamily, and the one-to-many link from a plan to its holes.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    public class DrillPlanConfiguration : IEntityTypeConfiguration<DrillPlan>
    {
        public void Configure(EntityTypeBuilder<DrillPlan> builder)
        {
            // This default is a lambda, not a value, so the local time is read when the delegate
            // runs rather than once while the model is configured.
            builder.Property<DateTime>("Date")
                .DefaultsTo(() => DateTime.Now);

            builder.Property<string>("FileName")
                .DefaultsTo(string.Empty);

            builder.Property<bool>("ForwardDirection")
                .DefaultsTo(true);

            builder.Property<string>("Head")
                .DefaultsTo(string.Empty);

            builder.Property<string>("Planner")
                .DefaultsTo(string.Empty);

            builder.Property<string>("Comment")
                .DefaultsTo(string.Empty);

            builder.HasRigFamily(drillPlan => drillPlan.RigFamily);
                
            // WithOne() is given no argument, so a hole has no navigation back to its plan, and
            // the link is held only by the DrillPlanId foreign key on the hole.
            builder.HasMany(plan => plan.Holes)
                .WithOne()
                .HasForeignKey("DrillPlanId");
        }
    }
}
