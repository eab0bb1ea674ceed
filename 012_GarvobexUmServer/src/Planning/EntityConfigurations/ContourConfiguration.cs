/*
 * Maps the Contour entity to the "Contour" table with a one-to-many link to its points. It then
 * declares three more columns by name, and each one is given a default through DefaultsTo.
 */
using System;
using Garvobex.Um.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    public class ContourConfiguration : IEntityTypeConfiguration<Contour>
    {
        public void Configure(EntityTypeBuilder<Contour> builder)
        {
            builder.ToTable("Contour")
                .HasMany(contour => contour.Points);

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<Contour> builder)
        {
            builder.Property<string>("Name")
                .DefaultsTo(string.Empty);

            // The generator is passed as a method group, so DefaultsTo receives a delegate rather
            // than one fixed plan id.
            builder.Property<string>("PlanIdIredes")
                .DefaultsTo(IredesPlanIdHandler.GeneratePlanId);

            builder.Property<DateTime>("Date")
                .DefaultsTo(DateTime.MinValue);
        }
    }
}
