using System;

namespace ValleVex.Utils.Attributes
{
    /// <summary>
    /// Provides functionality to read custom attributes from an assembly
    /// </summary>
    public interface IAssemblyAttributeReader
    {
        /// <summary>
        /// Reads the specified value from the attribute
        /// </summary>
        /// <typeparam name="T">
        /// The type of the attribute
        /// </typeparam>
        /// <param name="value">
        /// The value to return
        /// </param>
        /// <returns>
        /// The value of the specified attribute
        /// </returns>
        string Read<T>(Func<T, string> value) where T : Attribute;
    }
}
