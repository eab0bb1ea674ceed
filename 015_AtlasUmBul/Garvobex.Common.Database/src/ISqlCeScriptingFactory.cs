namespace ISqlCeScripting
{
    /// <summary>
    /// Registered by the service's container; nothing calls a member of it.
    /// </summary>
    public interface ISqlCeScriptingFactory
    {
    }
}
