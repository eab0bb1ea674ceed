/*
 * Helps map the columns of an owned type. One helper prefixes the column name of each public
 * property, skipping the listed exceptions. The other stores a property as the text of a Guid
 * taken from a dictionary and turns it back on read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using ValleVex.Utils;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Storage;

namespace Garvobex.Um.Server.Data
{
    public static class ReferenceOwnershipBuilderExtensions
    {
        public static void WithPrefix<TOwner, TChild>(this OwnedNavigationBuilder<TOwner, TChild> builder, string prefix, params Expression<Func<TChild, object>>[] exceptions) 
            where TOwner : class 
            where TChild : class
        {
            var excludedProperties = exceptions.Select(PropertyHelper<TChild>.GetProperty);
            // Except removes the properties found from the exception expressions. With prefix
            // "Start", a kept property X maps to column StartX.
            var includedProperties = typeof(TChild).GetProperties().Except(excludedProperties);

            foreach (var property in includedProperties)
                builder.Property(property.PropertyType, property.Name).HasColumnName(prefix + property.Name);
        }

        public static void HasType<TOwner, TChild, TType>(this OwnedNavigationBuilder<TOwner, TChild> builder, Expression<Func<TChild, TType>> getProperty, IDictionary<TType, Guid> map) 
            where TOwner : class 
            where TChild : class
        {
            var name = PropertyHelper<TChild>.GetPropertyName(getProperty);

            // A property named Kind maps to column KindId. Writing uses map[type], which throws
            // for a value that is not a key. Reading parses the stored text and looks for it with
            // Single, which throws when no entry or more than one entry holds that Guid.
            builder.Property(getProperty).HasColumnName(name + "Id").HasConversion
                (
                    type => map[type].ToString(),
                    id => map.Single(x => x.Value == Guid.Parse(id)).Key
                );
        }
    }
}
