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
	}
}
