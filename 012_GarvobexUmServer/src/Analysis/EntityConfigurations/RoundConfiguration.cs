using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    /// <summary>
    /// Maps rounds with their holes, pose and log details; the rig family is stored as its id.
    /// </summary>
    public class RoundConfiguration : IEntityTypeConfiguration<Round>
    {
        public void Configure(EntityTypeBuilder<Round> builder)
        {
            builder.ToTable("Round")
                .OwnsSectionNumber(round => round.SectionNumber)
                .OwnsMatrix(round => round.RotationMatrix)
                .OwnsVector(round => round.TranslationVector)
                .HasRigFamily(round => round.RigFamilyId);

            builder.OwnsOne(round => round.LogInformation)
                .WithPrefix("LogInformation_");
        }
    }
}
