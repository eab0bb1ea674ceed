using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    /// <summary>
    /// Stores the hole ends as coordinates, the protected hole type as its type id, and the log
    /// details in the hole's own row, their enum values as type ids too.
    /// </summary>
    public class DrilledHoleConfiguration : IEntityTypeConfiguration<DrilledHole>
    {
        public void Configure(EntityTypeBuilder<DrilledHole> builder)
        {
            builder.ToTable("DrilledHole")
                .OwnsCoordinate(hole => hole.StartPoint)
                .OwnsCoordinate(hole => hole.EndPoint)
                .HasType(hole => hole.HoleType, IdMappings.HoleType);

            builder.OwnsOne(hole => hole.RoundLogHoleInformation, information =>
            {
                information.WithPrefix("", x => x.HoleOptions, x => x.BoltInformation);
                information.HasType(x => x.BitType, IdMappings.BitType);
                information.HasType(x => x.AutoType, IdMappings.AutoType);
                information.HasType(x => x.HoleStatus, IdMappings.HoleStatus);
                information.OwnsOne(x => x.HoleOptions).WithPrefix("HoleOptions_");
                information.OwnsOne(x => x.BoltInformation).WithPrefix("BoltInformation_");
            });
        }
    }
}
