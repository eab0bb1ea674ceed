/*
 * Lets EF Core fill a property with a fixed value, or with a value from a delegate, when an entity
 * is added. Every overload wraps its input in the same private value generator, which calls the
 * delegate for each new entity. The type-default variant passes default(T) through the constant
 * overload.
 */
using System;

using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace Garvobex.Um.Server.Data
{
    public static class PropertyBuilderExtensions
    {
        public static PropertyBuilder<T> DefaultsToTypeDefault<T>(this PropertyBuilder<T> builder)
        {
            return builder.DefaultsTo(default(T));
        }

        public static PropertyBuilder<T> DefaultsTo<T>(this PropertyBuilder<T> builder, T constant)
        {
            // The constant is captured once, so every new entity gets the same value, and for
            // reference types the same instance.
            return builder.HasValueGenerator((p, e) => new Generator<T>(() => constant));
        }

        public static PropertyBuilder<T> DefaultsTo<T>(this PropertyBuilder<T> builder, Func<T> generateValue)
        {
            return builder.HasValueGenerator((p, e) => new Generator<T>(generateValue));
        }

        private class Generator<T> : ValueGenerator<T>
        {
            private readonly Func<T> _generateValue;

            public Generator(Func<T> generateValue) { _generateValue = generateValue; }
            public override T Next(EntityEntry entry) { return _generateValue(); }
            /// <summary>
            /// False marks the generated values as permanent, so EF Core keeps them and writes them
            /// to the database instead of replacing them later.
            /// </summary>
            public override bool GeneratesTemporaryValues { get { return false; } }
        }
    }
}
