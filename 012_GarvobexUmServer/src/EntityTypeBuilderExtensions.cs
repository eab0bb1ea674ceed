/*
 * Configures Entity Framework Core mappings for the domain's geometric value types and enum
 * identifiers, as extension methods on EntityTypeBuilder that return the builder so calls can be
 * chained. Matrix, vector, coordinate and section-number properties are mapped as owned types
 * whose members become named columns in the owner's table, with names built from the property's
 * name via GetName. The coordinate overloads all funnel into one private method that takes
 * explicit axis selectors and a column prefix. HasType stores an enum as the string form of a Guid
 * looked up in a caller-supplied map, and converts back on read.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Garvobex.Um.Core;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Garvobex.Um.Server {

    public static class EntityTypeBuilderExtensions {

        /// <summary>
        /// Each of the nine matrix members gets its own column, with the 1-based M indices renamed
        /// to 0-based row and column, so for a property named Rotation, M23 goes to
        /// "Rotation_Row1Col2".
        /// </summary>
        public static EntityTypeBuilder<TEntity> OwnsMatrix<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, RotationMatrix>> getProperty) where TEntity : class {
            var propertyName = GetName(getProperty);

            return builder.OwnsOne(getProperty, matrix => {
                matrix.Property(x => x.M11).HasColumnName(propertyName + "_Row0Col0");
                matrix.Property(x => x.M12).HasColumnName(propertyName + "_Row0Col1");
                matrix.Property(x => x.M13).HasColumnName(propertyName + "_Row0Col2");

                matrix.Property(x => x.M21).HasColumnName(propertyName + "_Row1Col0");
                matrix.Property(x => x.M22).HasColumnName(propertyName + "_Row1Col1");
                matrix.Property(x => x.M23).HasColumnName(propertyName + "_Row1Col2");

                matrix.Property(x => x.M31).HasColumnName(propertyName + "_Row2Col0");
                matrix.Property(x => x.M32).HasColumnName(propertyName + "_Row2Col1");
                matrix.Property(x => x.M33).HasColumnName(propertyName + "_Row2Col2");
            });
        }

        /// <summary>
        /// Uses the property name itself as prefix with no separator, so a property named Offset
        /// gives columns OffsetX, OffsetY and OffsetZ; the next overload takes an explicit prefix
        /// instead.
        /// </summary>
        public static EntityTypeBuilder<TEntity> OwnsVector<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TranslationVector>> getProperty) where TEntity : class {
            var columnPrefix = GetName(getProperty);
            return builder.OwnsVector(getProperty, columnPrefix);
        }

        public static EntityTypeBuilder<TEntity> OwnsVector<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TranslationVector>> getProperty, string columnPrefix) where TEntity : class {
            return builder.OwnsOne(getProperty, vector => {
                vector.Property(x => x.X).HasColumnName(columnPrefix + "X");
                vector.Property(x => x.Y).HasColumnName(columnPrefix + "Y");
                vector.Property(x => x.Z).HasColumnName(columnPrefix + "Z");
            });
        }

        /// <summary>
        /// Stores the single Value member in a column named exactly after the property.
        /// </summary>
        public static EntityTypeBuilder<TEntity> OwnsSectionNumber<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, SectionNumber>> getProperty) where TEntity : class {
            return builder.OwnsOne(getProperty,
                prop => prop.Property(x => x.Value).HasColumnName(GetName(getProperty))
            );
        }

        /// <summary>
        /// Addresses the property by name string, so EF Core adds a shadow property when the entity
        /// type has no such member.
        /// </summary>
        public static EntityTypeBuilder<TEntity> HasDefaultFloat<TEntity>(this EntityTypeBuilder<TEntity> builder, string propertyName) where TEntity : class {
            builder.Property<double>(propertyName).DefaultsTo(0.0);
            return builder;
        }

        /// <summary>
        /// Both coordinate types route through the generic overload with their X, Y and Z members,
        /// prefixed by the property name as in OwnsVector.
        /// </summary>
        public static EntityTypeBuilder<TEntity> OwnsCoordinate<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, ReferenceSystemCoordinate>> getProperty) where TEntity : class {
            return builder.OwnsCoordinate(getProperty, c => c.X, c => c.Y, c => c.Z);
        }

        public static EntityTypeBuilder<TEntity> OwnsCoordinate<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, GeoSystemCoordinate>> getProperty) where TEntity : class {
            return builder.OwnsCoordinate(getProperty, c => c.X, c => c.Y, c => c.Z);
        }

        public static EntityTypeBuilder<TEntity> OwnsCoordinate<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, GeoSystemCoordinate>> getProperty, string columnPrefix) where TEntity : class {
            return builder.OwnsCoordinate(getProperty, columnPrefix, c => c.X, c => c.Y, c => c.Z);
        }

        /// <summary>
        /// Derives the prefix from the property name and delegates; TCoordinate must be a class
        /// because OwnsOne accepts only reference-type owned entities.
        /// </summary>
        public static EntityTypeBuilder<TEntity> OwnsCoordinate<TEntity, TCoordinate>(
            this EntityTypeBuilder<TEntity> builder,
            Expression<Func<TEntity, TCoordinate>> getProperty,
            Expression<Func<TCoordinate, double>> getX,
            Expression<Func<TCoordinate, double>> getY,
            Expression<Func<TCoordinate, double>> getZ

        ) where TEntity : class where TCoordinate : class {
            return builder.OwnsCoordinate(getProperty, GetName(getProperty), getX, getY, getZ);
        }

        /// <summary>
        /// Private; columns are the prefix plus "X", "Y" or "Z".
        /// </summary>
        static EntityTypeBuilder<TEntity> OwnsCoordinate<TEntity, TCoordinate>(
            this EntityTypeBuilder<TEntity> builder,
            Expression<Func<TEntity, TCoordinate>> getProperty,
            string columnPrefix,
            Expression<Func<TCoordinate, double>> getX,
            Expression<Func<TCoordinate, double>> getY,
            Expression<Func<TCoordinate, double>> getZ

        ) where TEntity : class where TCoordinate : class {
            return builder.OwnsOne(getProperty, coordinate => {
                coordinate.Property(getX).HasColumnName(columnPrefix + "X");
                coordinate.Property(getY).HasColumnName(columnPrefix + "Y");
                coordinate.Property(getZ).HasColumnName(columnPrefix + "Z");
            });
        }

        public static EntityTypeBuilder<TEntity> HasRigFamily<TEntity>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, RigFamily>> getProperty) where TEntity : class {
            return builder.HasType(getProperty, IdMappings.RigFamily);
        }

        /// <summary>
        /// The column is named after the enum type, so RigFamily values land in "RigFamilyId".
        /// Writing indexes the map, so an enum value missing from it throws KeyNotFoundException;
        /// reading parses the stored text as a Guid and needs exactly one map entry with that
        /// value, so malformed text, an unknown Guid or two entries sharing a Guid throw.
        /// </summary>
        public static EntityTypeBuilder<TEntity> HasType<TEntity, TType>(this EntityTypeBuilder<TEntity> builder, Expression<Func<TEntity, TType>> getProperty, System.Collections.Generic.IDictionary<TType, Guid> map) where TEntity : class where TType : Enum {
            builder
                .Property(getProperty)
                .HasColumnName(typeof(TType).Name + "Id")
                .HasConversion(
                    type => map[type].ToString(),
                    id => map.Single(x => x.Value == Guid.Parse(id)).Key
                    );

            return builder;
        }

        /// <summary>
        /// Every column name and prefix above comes from the name PropertyHelper returns for the
        /// selector.
        /// </summary>
        static string GetName<TEntity, TProperty>(Expression<Func<TEntity, TProperty>> getProperty) {
            return ValleVex.Utils.PropertyHelper<TEntity>.GetPropertyName(getProperty);
        }
    }
}
