using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server
{
    /// <summary>
    /// Equal when of the same type (a lazy-loading proxy counts as its entity type) and
    /// EqualsCore holds, by default when all equality components are equal in order.
    /// </summary>
    public abstract class ValueObject
    {
        protected abstract IEnumerable<object> GetEqualityComponents();

        protected virtual bool EqualsCore(ValueObject other) =>
            GetEqualityComponents().SequenceEqual(other.GetEqualityComponents());

        public override bool Equals(object obj) =>
            obj is ValueObject other && GetUnproxiedType(this) == GetUnproxiedType(other) && EqualsCore(other);

        public override int GetHashCode() =>
            GetEqualityComponents().Aggregate(17, (hash, component) => hash * 23 + (component?.GetHashCode() ?? 0));

        public static bool operator ==(ValueObject a, ValueObject b) => a is null ? b is null : a.Equals(b);

        public static bool operator !=(ValueObject a, ValueObject b) => !(a == b);

        private static Type GetUnproxiedType(object obj)
        {
            var type = obj.GetType();
            return type.Namespace == "Castle.Proxies" ? type.BaseType : type;
        }
    }
}
