/*
 * Reflection helpers on Type: an interface check, subclass checks against plain and open generic
 * bases, and a static method lookup that climbs the inheritance chain. IsSuperEnum builds on the
 * generic-base walk using SuperEnumGenericBase<,>. IsIEnumerableOfGuid matches the exact interface
 * type as well as any type that implements it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ValleVex.Utils;

namespace System
{
    public static class TypeExtensions
    {
        public static bool Implements(this Type type, Type interfaceType)
        {
            // Only interface types are accepted; a base class must be checked with IsSubclassOf.
            if (!interfaceType.IsInterface)
            {
                throw new ArgumentException(
                    "Implements should only be called with interface types. Use type.IsSubclassOf to check for base types");
            }
            // GetInterfaces of an interface type does not list the interface itself, so this
            // returns false when type equals interfaceType.
            return type.GetInterfaces().Contains(interfaceType);
        }

        public static bool Implements<T>(this Type type)
        {
            return type.Implements(typeof(T));
        }

        public static bool IsSubclassOf<T>(this Type type)
        {
            return type.IsSubclassOf(typeof(T));
        }

        /// <summary>
        /// Only base classes are examined, recursively up to object. The type itself and its
        /// interfaces are never compared, and genericSuperType must be an open definition such as
        /// Foo&lt;&gt;.
        /// </summary>
        public static bool IsSubclassOfGenericType(this Type type, Type genericSuperType)
        {
            if (type.BaseType == null)
            {
                return false;
            }

            if (type.BaseType.IsGenericType && type.BaseType.GetGenericTypeDefinition() == genericSuperType)
            {
                return true;
            }

            return type.BaseType.IsSubclassOfGenericType(genericSuperType);
        }

        public static MethodInfo GetStaticMethodInfo(this Type type, string methodName)
        {
            var typeToCheck = type;
            do
            {
                // GetMethod without FlattenHierarchy skips inherited static methods, so each base
                // type is queried in turn. If no type in the chain has the method, an
                // ApplicationException is thrown.
                var methodInfo = typeToCheck.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
                if (methodInfo != null)
                {
                    return methodInfo;
                }

                typeToCheck = typeToCheck.BaseType;
            } while (typeToCheck != null);

            throw new ApplicationException("Unable to get static method.");
        }

        public static bool IsSuperEnum(this Type type)
        {
            return type.IsSubclassOfGenericType(typeof(SuperEnumGenericBase<,>));
        }

        public static bool IsIEnumerableOfGuid(this Type type)
        {
            var iEnumerableType = typeof(IEnumerable<Guid>);
            // This direct equality check is needed because the interface's own GetInterfaces
            // result does not contain itself.
            if (type == iEnumerableType)
            {
                return true;
            }

            return type.GetInterfaces().Any(x => x == iEnumerableType);
        }
    }
}
