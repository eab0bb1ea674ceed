using System;
using System.Linq;
using System.Reflection;

namespace ValleVex.Utils.Attributes
{
    /// <summary>
    /// A base class for AssemblyAttributeReaders
    /// </summary>
    public abstract class AssemblyAttributeReaderBase
    {
        protected string GetAttribute<T>(ICustomAttributeProvider assembly, Func<T, string> value)
        {
            // Matches the exact type only, so attributes derived from T are not found; inherited
            // attributes are not requested.
            var attribute =
                assembly.GetCustomAttributes(false).Where(x => x.GetType() == typeof(T)).FirstOrDefault();
            // A missing attribute and an empty value both give string.Empty.
            if (attribute == null) return string.Empty;
            return value((T)attribute);
        }
    }

    /// <summary>
    /// The date attribute of an assembly
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyDateAttribute : Attribute
    {

        /// <summary>
        /// This is the type of the Date format
        /// </summary>
        public AssemblyDateAttribute(string date)
        {
            // Stored as given, with no date parsing or format check.
            Date = date;
        }

        /// <summary>
        /// Get the Assembly Date Attribute
        /// </summary>
        /// <returns>The Date of an Assembly</returns>
        public string Date { get; private set; }
    }
}
