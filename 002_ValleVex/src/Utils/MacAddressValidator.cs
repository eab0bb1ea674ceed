using System.Text.RegularExpressions;

namespace ValleVex.Utils
{
    /// <summary>
    /// Accepts six pairs of hex digits joined by one kind of separator, ':' or '-', such as
    /// "00:1A:2B:3C:4D:5E".
    /// </summary>
    public class MacAddressValidator : IMacAddressValidator
    {
        private static readonly Regex MacAddressFormat = new Regex("^[0-9A-Fa-f]{2}([:-])[0-9A-Fa-f]{2}(\\1[0-9A-Fa-f]{2}){4}$");

        public bool Validate(string macAddress)
        {
            return MacAddressFormat.IsMatch(macAddress);
        }
    }
}
