using System;
using FluentNHibernate;
using FluentNHibernate.Conventions;

namespace ValleVex.Database.Conventions
{
    public class ForeignKeyColumnNameConvention : ForeignKeyConvention
    {
        /// <summary>
        /// The name comes from the referenced type rather than the property name, so two references
        /// to the same type end up with the same column name.
        /// </summary>
        protected override string GetKeyName(Member property, Type type)
        {
            if (property == null)
                return type.Name + "Id";

            return property.PropertyType.Name + "Id";
        }
    }
}
