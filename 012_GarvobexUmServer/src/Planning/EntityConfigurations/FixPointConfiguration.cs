/*
 * Configures FixPoint by mapping its Coordinate member through OwnsCoordinate and declaring nine
 * more columns by name. Each column gets a default: empty strings, zero direction components, the
 * date type's default, and fixed Guids for the type and origin.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Planning.EntityConfigurations
{
    public class FixPointConfiguration : IEntityTypeConfiguration<FixPoint>
    {
        public void Configure(EntityTypeBuilder<FixPoint> builder)
        {
            builder.OwnsCoordinate(x => x.Coordinate);
            builder.Property<string>("Number")
                .DefaultsTo(string.Empty);
            builder.Property<string>("Name")
                .DefaultsTo(string.Empty);
            builder.Property<double>("DirectionX")
                .DefaultsTo(0);
            builder.Property<double>("DirectionY")
                .DefaultsTo(0);
            builder.Property<double>("DirectionZ")
                .DefaultsTo(0);
            // Date is the only column here that takes its default from DefaultsToTypeDefault
            // instead of an explicit value.
            builder.Property<DateTime>("Date")
                .DefaultsToTypeDefault();
            builder.Property<string>("Comment")
                .DefaultsTo(string.Empty);
            builder.Property<Guid>("FixPointTypeId")
                .DefaultsTo(Guid.Parse("D9C5382A-064E-49AC-84BF-5649F8F7E224"));
            builder.Property<Guid>("Origin")
                .DefaultsTo(Guid.Parse("AC196686-4332-4450-88A4-9DDBDEAAF235"));
        }
    }
}
