/*
 * Maps TunnelEvent to the Section table with links to a DrillPlan and a Contour, leaving the
 * attached-object properties unmapped.
 */
namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class TunnelEventConfiguration : IEntityTypeConfiguration<TunnelEvent>
    {
        public void Configure(EntityTypeBuilder<TunnelEvent> builder)
        {
            builder.ToTable("Section");
            builder.HasOne(typeof(DrillPlan), "DrillPlan");
            builder.Ignore(e => e.AttachedDrillPlan);
            builder.HasOne(typeof(Contour), "Contour");
            builder.Ignore(e => e.AttachedContour);
            // Section is an owned value whose Value is stored in the owner's Number column.
            builder.OwnsOne(e => e.Section).Property(number => number.Value).HasColumnName("Number");
        }
    }
}
