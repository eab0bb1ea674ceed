/*
 * Enumerates the StandardSecurity and IntegratedSecurity authentication types.
 */
namespace ValleVex.ManagerUtils
{
    public enum AuthenticationType
    {
        StandardSecurity,
        IntegratedSecurity
    }
}
