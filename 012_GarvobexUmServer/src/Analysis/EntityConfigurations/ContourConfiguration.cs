/*
 * Maps Contour to the Contour table with a one-to-many link to its Points. It then declares Name,
 * PlanIdIredes and Date by name, each with a DefaultsTo value.
 */
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class ContourConfiguration : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<Contour>
    {
        public void Configure(EntityTypeBuilder<Contour> builder)
        {
            builder.ToTable("Contour")
                .HasMany(contour => contour.Points);

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<Contour> builder)
        {
            builder.Property<string>("Name").DefaultsTo(string.Empty);
            builder.Property<string>("PlanIdIredes").DefaultsTo(IredesPlanIdHandler.GeneratePlanId);
            builder.Property<DateTime>("Date").DefaultsTo(DateTime.MinValue);
        }
    }
}
