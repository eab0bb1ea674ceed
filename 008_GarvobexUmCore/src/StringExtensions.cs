using System.Linq;

namespace Garvobex.Um.Core
{
	public static class StringExtensions
	{
		/// <summary>
		/// Drops every char.IsWhiteSpace character, including tabs and newlines, not just spaces.
		/// </summary>
		public static string RemoveWhitespaces(this string input)
		{
			return new string(input.ToCharArray()
				.Where(c => !char.IsWhiteSpace(c))
				.ToArray());
		}

		/// <summary>
		/// Not an extension, so it does not compete with System.StringExtensions for callers that import both.
		/// </summary>
		public static double TryParseDoubleInvariant(string input, double defaultValue)
		{
			return System.StringExtensions.TryParseDoubleInvariant(input, defaultValue);
		}
	}
}
