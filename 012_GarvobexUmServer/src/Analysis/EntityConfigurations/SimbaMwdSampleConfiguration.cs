/*
 * Renames two SimbaMwdSample columns, DampingPressure to DampPressure and DepthInMeter to Depth;
 * other members of SimbaMwdSample receive no explicit mapping in this file.
 */
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class SimbaMwdSampleConfiguration : IEntityTypeConfiguration<SimbaMwdSample>
    {
        public void Configure(EntityTypeBuilder<SimbaMwdSample> builder)
        {
            builder.Property(x => x.DampingPressure).HasColumnName("DampPressure");
            builder.Property(x => x.DepthInMeter).HasColumnName("Depth");
        }
    }
}
