/*
 * Maps planned holes to the PlannedHole table, storing the start and end points through
 * OwnsCoordinate as drilled holes do.
 */
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class PlannedHoleConfiguration : IEntityTypeConfiguration<PlannedHole>
    {
        public void Configure(EntityTypeBuilder<PlannedHole> builder)
        {
            builder.ToTable("PlannedHole")
                .OwnsCoordinate(hole => hole.StartPoint)
                .OwnsCoordinate(hole => hole.EndPoint);
        }
    }
}
