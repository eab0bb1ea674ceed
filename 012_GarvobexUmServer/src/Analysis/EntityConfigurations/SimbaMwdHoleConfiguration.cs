/*
 * Maps SimbaMwdHole to the SimbaMwdHole table for Entity Framework Core. Start and end points, the
 * rotation matrix and the translation vector are stored as owned values, and the samples form a
 * one-to-many relation. A second step declares shadow properties: columns that exist in the table
 * but not on the class, each given a default through DefaultsTo.
 */
using System;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class SimbaMwdHoleConfiguration : IEntityTypeConfiguration<SimbaMwdHole>
    {
        public void Configure(EntityTypeBuilder<SimbaMwdHole> builder)
        {
            builder.ToTable("SimbaMwdHole")
                .OwnsCoordinate(hole => hole.StartPoint)
                .OwnsCoordinate(hole => hole.EndPoint)
                .OwnsMatrix(hole => hole.RotationMatrix)
                .OwnsVector(hole => hole.TranslationVector)
                .Ignore(hole => hole.HoleLine)
                .Ignore(hole => hole.HoleLineInGeoSystem)
                .HasMany(hole => hole.Samples);

            ConfigureUnmodeledProperties(builder);
        }

        /// <summary>
        /// Uses the string overload of Property, so each name becomes a shadow property read and
        /// written only through the change tracker.
        /// </summary>
        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<SimbaMwdHole> builder)
        {
            builder.Property<Guid>("HoleTypeId").DefaultsTo(Guid.Parse("c2188a93-7acb-4103-89a8-8455426f5206"));
            // StartLogTime and EndLogTime default to the two ends of the DateTime range.
            builder.Property<DateTime>("StartLogTime").DefaultsTo(DateTime.MinValue);
            builder.Property<DateTime>("EndLogTime").DefaultsTo(DateTime.MaxValue);
            builder.Property<string>("QualityReportIdReference").DefaultsTo(string.Empty);
            builder.Property<double>("SampleDistance").DefaultsTo(0d);
            builder.Property<Guid>("DrillMethodId").DefaultsTo(Guid.Empty);
            builder.Property<string>("RigSerial").DefaultsTo(string.Empty);
            builder.Property<string>("HoleId").DefaultsTo(string.Empty);
            builder.Property<string>("HoleName").DefaultsTo(string.Empty);
        }
    }
}
