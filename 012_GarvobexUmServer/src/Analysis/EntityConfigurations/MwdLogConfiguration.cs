using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    /// <summary>
    /// Boomer and Simba MWD rounds share one table; the rig family id tells them apart.
    /// </summary>
    public class MwdLogConfiguration : IEntityTypeConfiguration<MwdLog>
    {
        public void Configure(EntityTypeBuilder<MwdLog> builder)
        {
            builder.ToTable("MwdLog")
                .HasDiscriminator<System.Guid>("RigFamilyId")
                .HasValue<BoomerMwdRound>(IdMappings.RigFamily[RigFamily.Boomer])
                .HasValue<SimbaMwdRound>(IdMappings.RigFamily[RigFamily.Simba]);
        }
    }
}
