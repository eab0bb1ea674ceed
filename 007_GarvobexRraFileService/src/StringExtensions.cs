/*
 * Removes every whitespace character from a string, which turns rig serials into folder names.
 */
using System;
using System.Linq;

namespace Garvobex.RraFileService
{
    public static class StringExtensions
    {
        public static string RemoveWhitespaces(this string input) => new string(input.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());
    }
}
