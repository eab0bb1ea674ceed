/*
 * Declares turning a named resource in an assembly into executable SQL statements.
 */
using System.Collections.Generic;
using System.Reflection;

namespace ValleVex.Database.Upgrading
{
    public interface ISqlScriptLoader
    {
         IEnumerable<string> LoadStatements(Assembly assembly, string resourceName);
    }
}
