/*
 * Maps colour ranges to the MwdColorRange table, with the owned Range kept in the same row under
 * the prefix "Range_".
 */
using Garvobex.Um.Server.Analysis.Sites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class MwdColorRangeConfiguration : IEntityTypeConfiguration<MwdColorRange>
    {
        public void Configure(EntityTypeBuilder<MwdColorRange> builder)
        {
            builder.ToTable("MwdColorRange")
                .OwnsOne(range => range.Range)
                .WithPrefix("Range_");
        }
    }
}
