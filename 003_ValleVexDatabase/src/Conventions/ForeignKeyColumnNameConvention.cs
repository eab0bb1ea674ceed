using System;
using FluentNHibernate;
using FluentNHibernate.Conventions;

namespace ValleVex.Database.Conventions
{
    public class ForeignKeyColumnNameConvention : ForeignKeyConvention
    {
        /// <summary>
        /// A reference is named after its property, so two references to the same type get their
        /// own columns; a key with no property is named after its type.
        /// </summary>
        protected override string GetKeyName(Member property, Type type)
        {
            if (property == null)
                return type.Name + "Id";

            return property.Name + "Id";
        }
    }
}
