using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ValleVex.Utils
{
    /// <summary>
    /// Enum-like class: its values are the public static fields of type T declared on T, each
    /// with an Id. T must be the deriving type itself, e.g. class Color : SuperEnumIntBase&lt;Color&gt;.
    /// </summary>
    [Serializable]
    public abstract class SuperEnumGenericBase<T, TId> where T : SuperEnumGenericBase<T, TId>
    {
        private static List<T> _values;

        protected SuperEnumGenericBase(TId id, string displayName)
        {
            Id = id;
            DisplayName = displayName;
        }

        protected SuperEnumGenericBase(TId id) : this(id, id?.ToString())
        {
        }

        public TId Id { get; }

        public string DisplayName { get; }

        public override string ToString() => DisplayName;

        /// <summary>
        /// All values in declaration order.
        /// </summary>
        public static IEnumerable<T> GetValues()
        {
            if (_values != null)
            {
                return _values;
            }

            var values = typeof(T)
                .GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Where(x => typeof(T).IsAssignableFrom(x.FieldType))
                .Select(x => (T)x.GetValue(null))
                .ToList();

            // Read while T is still being initialised, a field can be null: such a list is not kept.
            if (values.All(x => x != null))
            {
                _values = values;
            }

            return values.Where(x => x != null);
        }

        /// <summary>
        /// Throws if no value has the id.
        /// </summary>
        public static T GetById(TId id)
        {
            return GetValues().FirstOrDefault(x => EqualityComparer<TId>.Default.Equals(x.Id, id)) ??
                   throw new ArgumentException($"{typeof(T).Name} has no value with id {id}.", nameof(id));
        }

        public static bool IsDefined(TId id)
        {
            return GetValues().Any(x => EqualityComparer<TId>.Default.Equals(x.Id, id));
        }

        public static explicit operator SuperEnumGenericBase<T, TId>(TId id)
        {
            return GetById(id);
        }
    }
}
