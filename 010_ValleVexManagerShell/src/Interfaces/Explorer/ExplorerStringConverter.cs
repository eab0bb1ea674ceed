/*
 * Adapts a pair of delegates into IStringConverter, forwarding each conversion straight to the
 * matching delegate.
 */
using System;
namespace ValleVex.ManagerShell.Interfaces.Explorer
{
    public class ExplorerStringConverter<T> : IStringConverter<T>
    {
        private readonly Func<T, string> _convertToString;
        private readonly Func<string, T> _convertFromString;

        public ExplorerStringConverter(Func<T, string> convertToString, Func<string, T> convertFromString)
        {
            _convertToString = convertToString;
            _convertFromString = convertFromString;
        }

        public string ConvertToString(T value)
        {
            return _convertToString.Invoke(value);
        }

        public T ConvertFromString(string text)
        {
            // The delegates are stored without null checks, so a missing delegate only fails when
            // its conversion is first invoked.
            return _convertFromString.Invoke(text);
        }
    }
}
