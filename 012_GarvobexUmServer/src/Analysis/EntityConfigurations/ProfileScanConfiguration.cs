/*
 * Maps profile scans to the ProfileScan table. The pose, section number and bounding-box corners
 * are owned in the scan's row, and the log details are owned with their enum values stored as type
 * ids.
 */
using Garvobex.Um.Server.Analysis.Tunnels;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    /// <summary>
    /// Stores the serialised points and their colour flag; the decoded points are not stored.
    /// </summary>
    public class ProfileScanConfiguration : IEntityTypeConfiguration<ProfileScan>
    {
        public void Configure(EntityTypeBuilder<ProfileScan> builder)
        {
            builder.ToTable("ProfileScan")
                .OwnsMatrix(scan => scan.RotationMatrix)
                .OwnsVector(scan => scan.TranslationVector)
                .OwnsSectionNumber(scan => scan.SectionNumber)
                .OwnsCoordinate(scan => scan.MinBounds)
                .OwnsCoordinate(scan => scan.MaxBounds)
                .Ignore(scan => scan.Points);

            builder.Property(scan => scan.PointsByteArray);
            builder.Property(scan => scan.HasColor);

            builder.OwnsOne(scan => scan.LogInformation, information =>
            {
                information.WithPrefix("LogInformation_");
                // The log type is stored as its id from IdMappings, so changing those ids changes
                // how rows that are already saved are read back.
                information.HasType(x => x.LogType, IdMappings.ProfileLogType);
                information.HasType(x => x.NavigationType, IdMappings.ProfileLogNavigationType);
            });
        }
    }
}
