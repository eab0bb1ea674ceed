/*
 * Generic contract that turns a T value into text and back.
 */
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public interface IStringConverter<T>
    {
        string ConvertToString(T value);
        T ConvertFromString(string text);
    }
}
