/*
 * Enumerates whether SQL console output is Enabled or Disabled.
 */
namespace ValleVex.ManagerUtils
{
    public enum SqlConsoleOutput
    {
        Enabled,
        Disabled
    }
}
