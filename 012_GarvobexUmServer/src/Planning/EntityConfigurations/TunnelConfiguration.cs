/*
 * Configures the EF Core mapping for Tunnel. It sets the Tunnel table and one-to-many events,
 * coordinates and drill plans. It links a Level and an Area by navigation name and adds
 * string-named columns with defaults. Two groups of eight float settings, prefixed MwdMapping and
 * MwdSlicing, come from one helper.
 */
namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    using System;

    using Garvobex.Um.Core;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class TunnelConfiguration : IEntityTypeConfiguration<Tunnel>
    {
        public void Configure(EntityTypeBuilder<Tunnel> builder)
        {
            builder.ToTable("Tunnel");
            builder.HasMany(tunnel => tunnel.TunnelEvents);
            builder.HasMany(tunnel => tunnel.TunnelCoordinates);
            builder.HasMany(tunnel => tunnel.DrillPlans);

            // Level and Area are linked through navigations named by text, with Tunnels as the
            // inverse collection on each.
            builder.HasOne(typeof(Level), "Level").WithMany("Tunnels");
            builder.HasOne(typeof(Area), "Area").WithMany("Tunnels");

            builder.Property(typeof(double), "StartSection");

            builder.Property<string>("PlanIdIredes")
                .DefaultsTo(IredesPlanIdHandler.GeneratePlanId);

            builder.Property<DateTime>("Date")
                .DefaultsTo(() => DateTime.Now);

            builder.Property<string>("Note")
                .DefaultsTo(string.Empty);

            builder.Property<string>("Signature")
                .DefaultsTo(string.Empty);

            builder.Property<string>("FileName")
                .DefaultsTo(string.Empty);

            ConfigureMwd(builder, "MwdMapping");
            ConfigureMwd(builder, "MwdSlicing");
        }

        /// <summary>
        /// Each column name joins the prefix and the setting with an underscore; for example,
        /// MwdMapping gives MwdMapping_PlateThickness through MwdMapping_MaxInfluenceRadius.
        /// HasDefaultFloat returns the builder, so the calls chain.
        /// </summary>
        private static void ConfigureMwd(EntityTypeBuilder<Tunnel> builder, string mwdSetting)
        {
            builder
                .HasDefaultFloat($"{mwdSetting}_PlateThickness")
                .HasDefaultFloat($"{mwdSetting}_PlateDistanceBottom")
                .HasDefaultFloat($"{mwdSetting}_PlateDistanceLeft")
                .HasDefaultFloat($"{mwdSetting}_PlateDistanceRight")
                .HasDefaultFloat($"{mwdSetting}_PlateDistanceTop")
                .HasDefaultFloat($"{mwdSetting}_PreferredBoxSize")
                .HasDefaultFloat($"{mwdSetting}_BoxWeightExponent")
                .HasDefaultFloat($"{mwdSetting}_MaxInfluenceRadius");
        }
    }
}
