/*
 * Configures how EF Core maps Site: the Site table, its one-to-many Tunnels, and columns named by
 * string with default values. The tilt and rotation angle definitions share the same two default
 * ids and a zero reference angle.
 */
namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    using System;

    using Garvobex.Um.Core;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class SiteConfiguration : IEntityTypeConfiguration<Site>
    {
        public void Configure(EntityTypeBuilder<Site> builder)
        {
            // HasMany without WithMany leaves the inverse navigation and foreign key to EF Core
            // conventions.
            builder
                .ToTable("Site")
                .HasMany(x => x.Tunnels);

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<Site> builder)
        {
            // A property named only by a string becomes a shadow property when Site has no
            // matching CLR member, so its value is kept in the change tracker rather than on the
            // object.
            builder.Property<Guid>("TiltAngleDefinition_AngleIntervalId")
                .DefaultsTo(Guid.Parse("a980d031-b94e-4a64-ba71-78568ab3d801"));

            builder.Property<Guid>("TiltAngleDefinition_AngleRotationId")
                .DefaultsTo(Guid.Parse("b093c175-66b4-4fee-8aea-90da1cbbd3a3"));

            builder.Property<double>("TiltAngleDefinition_ZeroPositionReferenceAngleInDegrees")
                .DefaultsTo(0d);

            builder.Property<Guid>("RotationAngleDefinition_AngleIntervalId")
                .DefaultsTo(Guid.Parse("a980d031-b94e-4a64-ba71-78568ab3d801"));

            builder.Property<Guid>("RotationAngleDefinition_AngleRotationId")
                .DefaultsTo(Guid.Parse("b093c175-66b4-4fee-8aea-90da1cbbd3a3"));

            builder.Property<double>("RotationAngleDefinition_ZeroPositionReferenceAngleInDegrees")
                .DefaultsTo(0d);

            builder.Property<string>("Name")
                .DefaultsTo(string.Empty);

            // The plan id and date defaults are passed as delegates, not values, so DefaultsTo
            // receives a function to call instead of a result computed once here.
            builder.Property<string>("PlanIdIredes")
                .DefaultsTo(IredesPlanIdHandler.GeneratePlanId);

            builder.Property<DateTime>("Date")
                .DefaultsTo(() => DateTime.Now);

            builder.Property<string>("Comment")
                .DefaultsTo(string.Empty);

            builder.Property<string>("Signature")
                .DefaultsTo(string.Empty);

            builder.Property<bool>("UseLevels")
                .DefaultsTo(false);
        }
    }
}
