/*
 * Reflection shortcuts on PropertyInfo. The attribute check reads only the property's own
 * declaration, with inherit set to false, and HasSetter mirrors CanWrite.
 */
using System;
using System.Reflection;

namespace System
{
    public static class PropertyInfoExtensions
    {
        public static bool HasAttribute(this PropertyInfo propertyInfo, Type attributeType)
        {
            return propertyInfo.GetCustomAttributes(attributeType, false).Length != 0;
        }

        public static bool HasSetter(this PropertyInfo propertyInfo)
        {
            return propertyInfo.CanWrite;
        }
    }
}
