/*
 * Configures DrillPlanHole with five columns declared by name and given defaults, two of which are
 * fixed Guid identifiers. The start and end points are each mapped through OwnsCoordinate.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    public class DrillPlanHoleConfiguration : IEntityTypeConfiguration<DrillPlanHole>
    {
        public void Configure(EntityTypeBuilder<DrillPlanHole> builder)
        {
            builder.Property<string>("Name")
                .DefaultsTo(string.Empty);
            builder.Property<double>("DiameterInMillimeter")
                .DefaultsTo(51);
            builder.Property<bool>("ActivateMwd")
                .DefaultsTo(false);
            // Both Guid defaults are parsed when Configure runs, and Guid.Parse throws a
            // FormatException if a literal is malformed.
            builder.Property<Guid>("HoleTypeId")
                .DefaultsTo(Guid.Parse("C2188A93-7ACB-4103-89A8-8455426F5206"));
            builder.Property<Guid>("BitTypeId")
                .DefaultsTo(Guid.Parse("E1FC6743-84ED-4E15-864D-A1F8744FBA56"));

            builder.OwnsCoordinate(x => x.StartPoint);
            builder.OwnsCoordinate(x => x.EndPoint);
        }
    }
}
