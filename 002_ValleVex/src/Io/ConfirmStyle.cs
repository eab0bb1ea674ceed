/*
 * Enumerates the two confirmation styles, OkCancel and YesNo.
 */
namespace ValleVex.Io
{
    public enum ConfirmStyle
    {
        OkCancel,
        YesNo
    }
}
