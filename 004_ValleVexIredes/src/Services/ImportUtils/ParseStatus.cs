/*
 * Same 0/100/200 spacing as FileValidationStatus, so the values map across directly.
 */
namespace ValleVex.Iredes.Services.ImportUtils
{
    public enum ParseStatus
    {
        Success = 0,
        Warning = 0 + 100,
        Error = 0 + 200,
    }
}
