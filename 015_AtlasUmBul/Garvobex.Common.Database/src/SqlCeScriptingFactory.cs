/*
 * An implementation of ISqlCeScriptingFactory that adds no members of its own.
 */
namespace ISqlCeScripting
{
    public class SqlCeScriptingFactory : ISqlCeScriptingFactory
    {
    }
}
