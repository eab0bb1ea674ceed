using System;
using System.Reflection;

namespace ValleVex.Utils.Attributes
{
    /// <summary>
    /// A CallingAssemblyAttributeReader
    /// </summary>
	public class CallingAssemblyAttributeReader : AssemblyAttributeReaderBase, ICallingAssemblyAttributeReader
    {
        /// <summary>
        /// 
        /// A method to read an Assemblys attributes
        /// 
        /// </summary>
        /// <typeparam name="T">Gets value of passed in T</typeparam>
        /// <param name="value">The attribute value</param>
        /// <returns>the attribute</returns>
        public string Read<T>(Func<T, string> value) where T : Attribute
        {
            // Resolves to the assembly containing the method that called Read, so the result
            // depends on where the call is made.
            Assembly assembly = Assembly.GetCallingAssembly();
            return GetAttribute(assembly, value);
        }
	}
}
