using System;
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class BoomerMwdRoundConfiguration : IEntityTypeConfiguration<BoomerMwdRound>
    {
        /// <summary>
        /// The tunnel key and section column are shared with the Simba rounds in the MwdLog table.
        /// </summary>
        public void Configure(EntityTypeBuilder<BoomerMwdRound> builder)
        {
            builder.OwnsSectionNumber(round => round.SectionNumber)
                .HasMany(round => round.Holes)
                .WithOne()
                .HasForeignKey("MwdLogId");

            builder.Property<Guid>("TunnelId").HasColumnName("TunnelId");
        }
    }
}
