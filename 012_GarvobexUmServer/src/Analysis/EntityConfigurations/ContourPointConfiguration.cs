/*
 * Maps ContourPoint to the ContourPoint table and renames its X and Y properties to the
 * CoordinateX and CoordinateY columns. It also declares CoordinateZ, TypePoint and MoveType by
 * name, each defaulting to zero.
 */
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class ContourPointConfiguration : Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<ContourPoint>
    {
        public void Configure(EntityTypeBuilder<ContourPoint> builder)
        {
            builder.ToTable("ContourPoint");
            
            builder.Property(point => point.X)
                .HasColumnName("CoordinateX");
            builder.Property(point => point.Y)
                .HasColumnName("CoordinateY");

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<ContourPoint> builder)
        {
            // Unlike X and Y, the Z coordinate is declared by its column name and not through a
            // lambda, so this string must match the column exactly.
            builder.Property<double>("CoordinateZ").DefaultsTo(0);
            builder.Property<int>("TypePoint").DefaultsTo(0);
            builder.Property<int>("MoveType").DefaultsTo(0);
        }
    }
}
