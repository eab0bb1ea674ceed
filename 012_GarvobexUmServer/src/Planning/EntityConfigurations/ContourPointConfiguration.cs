/*
 * Maps ContourPoint to the "ContourPoint" table and renames its X and Y columns. It also declares
 * three more numeric columns by name, each defaulting to zero.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    public class ContourPointConfiguration : IEntityTypeConfiguration<ContourPoint>
    {
        public void Configure(EntityTypeBuilder<ContourPoint> builder)
        {
            builder.ToTable("ContourPoint");

            // X and Y are stored as CoordinateX and CoordinateY, which lines them up with the
            // CoordinateZ column declared below.
            builder.Property(point => point.X).HasColumnName("CoordinateX");
            builder.Property(point => point.Y).HasColumnName("CoordinateY");

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<ContourPoint> builder)
        {
            builder.Property<double>("CoordinateZ")
                .DefaultsTo(0);

            builder.Property<int>("TypePoint")
                .DefaultsTo(0);

            builder.Property<int>("MoveType")
                .DefaultsTo(0);
        }
    }
}
