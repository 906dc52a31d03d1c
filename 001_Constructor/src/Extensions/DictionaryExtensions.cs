/*
 * Small dictionary helpers for adding and returning a value, reading with a default, swapping keys
 * and values, and inserting or overwriting.
 */
using Constructor.GeneralUtilities;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Constructor.Extensions
{
	public static class DictionaryExtensions
	{
		public static T2 AddAndReturnValue<T1, T2>(this IDictionary<T1, T2> dictionary, T1 key, T2 value)
		{
			dictionary.Add(key, value);
			return value;
		}
		/// <summary>
		/// A missing key gives default(T2), such as 0 or null, so absence and a stored default look
		/// alike.
		/// </summary>
		public static T2 GetValueOrDefault<T1, T2>(this IDictionary<T1, T2> dictionary, T1 key)
			=> dictionary.ContainsKey(key) ? dictionary[key] : default(T2);
		/// <summary>
		/// ToDictionary throws ArgumentException if two entries share a value, so the values must
		/// be unique.
		/// </summary>
		public static Dictionary<T2, T1> Invert<T2, T1>(this Dictionary<T1, T2> dictionary)
			=> dictionary.ToDictionary(x => x.Value, x => x.Key);
		public static void Set<T1, T2>(this IDictionary<T1, T2> dictionary, T1 key, T2 value)
		{
			if (dictionary.ContainsKey(key)) dictionary[key] = value;
			else dictionary.Add(key, value);
		}
	}
}
