/*
 * Maps Site to the Site table, with tunnels and MWD parameter settings as one-to-many relations.
 * The coordinate system is an owned value whose forward and vertical axes are nested owned types,
 * each column-prefixed through WithPrefix. The orientation column is named by hand in the same
 * CoordinateSystem_ style. Shadow properties then add columns the Site class does not expose: tilt
 * and rotation angle definitions, an IREDES plan id and record metadata.
 */
using System;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Sites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server.Analysis.EntityConfigurations
{
    public class SiteConfiguration : IEntityTypeConfiguration<Site>
    {
        public void Configure(EntityTypeBuilder<Site> builder)
        {
            builder.ToTable("Site")
                .HasMany(x => x.Tunnels);

            builder.OwnsOne(site => site.CoordinateSystem, csb =>
            {
                // Both axes share the CoordinateSystemAxis type, so each gets its own prefix to
                // keep its columns apart from the other's.
                csb.OwnsOne(cs => cs.ForwardAxis)
                    .WithPrefix<CoordinateSystem, CoordinateSystemAxis>("CoordinateSystem_ForwardAxis");

                csb.OwnsOne(cs => cs.VerticalAxis)
                    .WithPrefix<CoordinateSystem, CoordinateSystemAxis>("CoordinateSystem_VerticalAxis");

                csb.Property(cs => cs.Orientation).HasColumnName("CoordinateSystem_Orientation");
            });

            builder.HasMany(site => site.MwdParameterSettings);

            ConfigureUnmodeledProperties(builder);
        }

        private static void ConfigureUnmodeledProperties(EntityTypeBuilder<Site> siteBuilder)
        {
            // Tilt and rotation definitions use the same interval and rotation identifier defaults
            // and a zero reference angle.
            siteBuilder.Property<Guid>("TiltAngleDefinition_AngleIntervalId").DefaultsTo(Guid.Parse("a980d031-b94e-4a64-ba71-78568ab3d801"));
            siteBuilder.Property<Guid>("TiltAngleDefinition_AngleRotationId").DefaultsTo(Guid.Parse("b093c175-66b4-4fee-8aea-90da1cbbd3a3"));
            siteBuilder.Property<double>("TiltAngleDefinition_ZeroPositionReferenceAngleInDegrees").DefaultsTo(0d);
            siteBuilder.Property<Guid>("RotationAngleDefinition_AngleIntervalId").DefaultsTo(Guid.Parse("a980d031-b94e-4a64-ba71-78568ab3d801"));
            siteBuilder.Property<Guid>("RotationAngleDefinition_AngleRotationId").DefaultsTo(Guid.Parse("b093c175-66b4-4fee-8aea-90da1cbbd3a3"));
            siteBuilder.Property<double>("RotationAngleDefinition_ZeroPositionReferenceAngleInDegrees").DefaultsTo(0d);
            // Passes the method group rather than a value, so no plan id is generated while the
            // model is being configured.
            siteBuilder.Property<string>("PlanIdIredes").DefaultsTo(IredesPlanIdHandler.GeneratePlanId);
            // DateTime.Now sits inside a lambda, so the clock is not read here while the model is
            // built.
            siteBuilder.Property<DateTime>("Date").DefaultsTo(() => DateTime.Now);
            siteBuilder.Property<string>("Comment").DefaultsTo(string.Empty);
            siteBuilder.Property<string>("Signature").DefaultsTo(string.Empty);
            siteBuilder.Property<bool>("UseLevels").DefaultsTo(false);
        }
    }
}
