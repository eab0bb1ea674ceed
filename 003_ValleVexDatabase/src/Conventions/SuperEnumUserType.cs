/*
 * Persists a SuperEnumGenericBase subtype T as the single column holding its Id of type TId.
 * Reading turns a non-null id back into T through the base type's conversion from TId, and writing
 * stores the Id, or null for a null value. Only int and Guid ids have a column type. Instances are
 * treated as immutable, so the copy, cache and merge steps return the object they are given.
 */
using System;
using System.Data.Common;
using ValleVex.Utils;
using NHibernate;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.Type;
using NHibernate.UserTypes;

namespace ValleVex.Database.Conventions
{
    public class SuperEnumUserType<T, TId> : IUserType where T : SuperEnumGenericBase<T, TId>
    {
        public new bool Equals(object x, object y)
        {
            if (x == y) return true;
            if (x == null || y == null) return false;
            return x.Equals(y);
        }

        public int GetHashCode(object x)
        {
            return x.GetHashCode();
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            // Reads only names[0], because SqlTypes declares one column.
            object id = CurrentNullableType.NullSafeGet(rs, names[0], session);
            if (id == null)
                return null;
            
            // Casts to TId, then to the base type through its conversion from TId, then down to T.
            return (T)(SuperEnumGenericBase<T, TId>)(TId)id;
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            // The id is boxed to object so that both branches of the conditional share a type.
            CurrentNullableType.NullSafeSet(cmd, value == null ? null : (object)((T)value).Id, index, session);
        }

        public object DeepCopy(object value)
        {
            return value;
        }

        public object Replace(object original, object target, object owner)
        {
            return original;
        }

        public object Assemble(object cached, object owner)
        {
            return cached;
        }

        public object Disassemble(object value)
        {
            return value;
        }

        NullableType CurrentNullableType
        {
            get
            {
                // Any other id type, for example long, throws here, and so does the first read of
                // SqlTypes.
                if (typeof(TId) == typeof(int))
                    return NHibernateUtil.Int32;
                else if (typeof(TId) == typeof(Guid))
                    return NHibernateUtil.Guid;
                else
                    throw new ApplicationException("Unknown Id type");
            }
        }

        public SqlType[] SqlTypes { get { return new[] { CurrentNullableType.SqlType }; } }
        public Type ReturnedType { get { return typeof(T); } }
        public bool IsMutable { get { return false; } }
    }
}
