/*
 * Maps Tunnel to the Tunnel table with Entity Framework Core. Six collections become one-to-many
 * relations, and the computed members for drilled rounds, planned holes and the tunnel line are
 * ignored. The start section and the MWD slicing settings are stored as owned values. Contours are
 * reached through a navigation named by string. Shadow properties add plan id, record metadata and
 * MWD mapping and slicing plate columns, each with a default.
 */
using System;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class TunnelConfiguration : IEntityTypeConfiguration<Tunnel>
    {
        public void Configure(EntityTypeBuilder<Tunnel> builder)
        {
            builder.ToTable("Tunnel");

            builder.HasMany(x => x.Sections);
            builder.HasMany(x => x.Coordinates);
            builder.HasMany(x => x.Rounds);
            builder.HasMany(x => x.ProfileScans);
            builder.HasMany(x => x.BoomerMwdRounds);
            builder.HasMany(x => x.SimbaMwdRounds);

            // These members get no columns; they are not stored.
            builder
                .Ignore(x => x.DrilledRoundsInReferenceSystem)
                .Ignore(x => x.PlannedHoles)
                .Ignore(x => x.TunnelLine);

            // Stores the start section as an owned value inside the Tunnel row.
            builder.OwnsSectionNumber(x => x.StartSection);

            // Names the Contours navigation by string instead of a lambda, so it does not have to
            // be a public property of Tunnel.
            builder.HasMany<Contour>("Contours");

            // Columns of the owned slicing settings carry the MwdSlicing_ prefix, the same prefix
            // the shadow slicing columns below use.
            builder.OwnsOne(x => x.MwdSlicingSettings)
                .WithPrefix<Tunnel, TunnelMwdSlicingSettings>("MwdSlicing_");

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(
            EntityTypeBuilder<Tunnel> builder)
        {
            // Method group and lambda defer plan id and date creation instead of fixing one value
            // when the model is built.
            builder.Property<string>("PlanIdIredes").DefaultsTo(IredesPlanIdHandler.GeneratePlanId);
            builder.Property<DateTime>("Date").DefaultsTo(() => DateTime.Now);
            builder.Property<string>("Note").DefaultsTo(string.Empty);
            builder.Property<string>("Signature").DefaultsTo(string.Empty);
            builder.Property<string>("FileName").DefaultsTo(string.Empty);

            // Eight MWD mapping settings for plate thickness, plate distances, box size, box
            // weight exponent and influence radius exist only as columns, all defaulting to zero.
            builder.Property<double>("MwdMapping_PlateThickness").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_PlateDistanceBottom").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_PlateDistanceLeft").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_PlateDistanceRight").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_PlateDistanceTop").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_PreferredBoxSize").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_BoxWeightExponent").DefaultsTo(0d);
            builder.Property<double>("MwdMapping_MaxInfluenceRadius").DefaultsTo(0d);

            // The five slicing plate columns, thickness and four distances, also default to zero.
            builder.Property<double>("MwdSlicing_PlateThickness").DefaultsTo(0d);
            builder.Property<double>("MwdSlicing_PlateDistanceBottom").DefaultsTo(0d);
            builder.Property<double>("MwdSlicing_PlateDistanceLeft").DefaultsTo(0d);
            builder.Property<double>("MwdSlicing_PlateDistanceRight").DefaultsTo(0d);
            builder.Property<double>("MwdSlicing_PlateDistanceTop").DefaultsTo(0d);
        }
    }
}
