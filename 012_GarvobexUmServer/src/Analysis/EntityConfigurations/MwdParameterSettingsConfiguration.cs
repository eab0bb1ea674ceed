/*
 * Maps parameter settings to their own table. The rig family is mapped through HasRigFamily, and
 * the simple colour range is owned under the prefix "SimpleColorRange_".
 */
using Garvobex.Um.Server.Analysis.Sites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    /// <summary>
    /// The valid range is stored through its nullable fields, not through the Maybe properties.
    /// </summary>
    public class MwdParameterSettingsConfiguration : IEntityTypeConfiguration<MwdParameterSettings>
    {
        public void Configure(EntityTypeBuilder<MwdParameterSettings> builder)
        {
            builder.ToTable("MwdParameterSettings")
                .HasRigFamily(settings => settings.RigFamily)
                .Ignore(settings => settings.ValidMin)
                .Ignore(settings => settings.ValidMax);

            // EF binds these to the private backing fields by name, so renaming _validMin or
            // _validMax breaks the mapping even though the columns stay ValidMin and ValidMax.
            builder.Property<double?>("_validMin").HasColumnName("ValidMin");
            builder.Property<double?>("_validMax").HasColumnName("ValidMax");

            builder.OwnsOne(settings => settings.SimpleColorRange)
                .WithPrefix("SimpleColorRange_");
        }
    }
}
