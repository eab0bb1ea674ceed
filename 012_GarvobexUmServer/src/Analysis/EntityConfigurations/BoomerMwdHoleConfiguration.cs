/*
 * Configures how Entity Framework Core stores BoomerMwdHole rows in the BoomerMwdHole table.
 * Configure maps the modeled members: start and end coordinates, the rotation matrix and the
 * translation vector go through the Owns* helpers, and both hole lines are left out of the model.
 * It then passes the same builder to ConfigureUnmodeledProperties, which declares extra columns by
 * name and type, each with a DefaultsTo value.
 */
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class BoomerMwdHoleConfiguration : IEntityTypeConfiguration<BoomerMwdHole>
    {
        public void Configure(EntityTypeBuilder<BoomerMwdHole> builder)
        {
            builder.ToTable("BoomerMwdHole")
                .OwnsCoordinate(hole => hole.StartPoint)
                .OwnsCoordinate(hole => hole.EndPoint)
                .OwnsMatrix(hole => hole.RotationMatrix)
                .OwnsVector(hole => hole.TranslationVector)
                .Ignore(hole => hole.HoleLine)
                .Ignore(hole => hole.HoleLineInGeoSystem)
                .Property(hole => hole.DataSamples)
                .HasColumnName(nameof(BoomerMwdHole.DataSamples));

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<BoomerMwdHole> builder)
        {
            // These members are declared only by a string name and a CLR type, so each name must
            // match its column exactly; a misspelled name creates a different property instead of
            // failing to compile.
            builder.Property<Guid>("AutoTypeId")
                .DefaultsTo(Guid.Parse("124749de-1b84-4769-a01e-c531e1490ff5"));
            builder.Property<Guid>("HoleTypeId")
                .DefaultsTo(Guid.Parse("c2188a93-7acb-4103-89a8-8455426f5206"));
            builder.Property<DateTime>("ContactDate")
                .DefaultsTo(DateTime.MinValue);
            builder.Property<DateTime>("HoleStartDate")
                .DefaultsTo(DateTime.MinValue);
            builder.Property<DateTime>("HoleEndDate")
                .DefaultsTo(DateTime.MaxValue);
            builder.Property<double>("SampleDistance")
                .DefaultsTo(0);
            builder.Property<string>("LogFileName")
                .DefaultsTo(string.Empty);
            builder.Property<string>("RigSerial")
                .DefaultsTo(string.Empty);
            builder.Property<string>("RcsVersion")
                .DefaultsTo(string.Empty);
            builder.Property<int>("BoomIndex")
                .DefaultsTo(0);
            builder.Property<string>("HoleId")
                .DefaultsTo(string.Empty);
        }
    }
}
