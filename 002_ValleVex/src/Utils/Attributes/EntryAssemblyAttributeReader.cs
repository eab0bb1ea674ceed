using System;
using System.Reflection;

namespace ValleVex.Utils.Attributes
{
    /// <summary>
    /// A EntryAssemblyAttributeReader to read an Assemblys attributes
    /// </summary>
    public class EntryAssemblyAttributeReader : AssemblyAttributeReaderBase, IEntryAssemblyAttributeReader
    {
        /// <summary>
        /// Gets value of passed in T
        /// </summary>
        /// <typeparam name="T"/>
        /// <param name="value">The attribute value</param>
        /// <returns>the attribute</returns>
        public string Read<T>(Func<T, string> value) where T : Attribute
        {
            // Requires a managed entry assembly; GetEntryAssembly returns null when the process
            // was started from unmanaged code.
            Assembly assembly = Assembly.GetEntryAssembly();
            return GetAttribute(assembly, value);
        }
    }
}
