/*
 * Adds a lookup with a fallback value and a merge of two dictionaries into a new one.
 */
namespace ValleVex.Extensions
{
	using System.Collections.Generic;
	using System.Linq;

	public static class DictionaryExtensions
	{
		public static TValue ValueOrDefault<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
		{
			TValue result;
			// When the key is missing, the caller's default is returned.
			return !dictionary.TryGetValue(key, out result) ? defaultValue : result;
		}

		public static Dictionary<TKey, TValue> Merge<TKey, TValue>(this Dictionary<TKey, TValue> source, Dictionary<TKey, TValue> second)
		{
			// ToDictionary throws when both dictionaries share a key.
			return source.Concat(second).ToDictionary(x => x.Key, x => x.Value);
		}
	}
}
