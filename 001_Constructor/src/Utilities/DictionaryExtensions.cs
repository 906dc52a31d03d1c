/*
 * Small dictionary helpers for adding, lookup with a default, inverting and upserting.
 */
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Utilities
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Uses Add, so a key already present throws ArgumentException.
        /// </summary>
        public static T2 AddAndReturnValue<T1, T2>(this IDictionary<T1, T2> dictionary, T1 key, T2 value)
        {
            dictionary.Add(key, value);
            return value;
        }

        public static T2 GetValueOrDefault<T1, T2>(this IDictionary<T1, T2> dictionary, T1 key)
        {
            // A missing key yields default(T2), which is null for reference types and 0 for
            // numbers.
            return dictionary.ContainsKey(key) ? dictionary[key] : default(T2);
        }

        public static Dictionary<T2,T1> Invert<T2,T1>(this Dictionary<T1,T2> dictionary)
        {
            // Values become keys, so two equal values make ToDictionary throw ArgumentException.
            return dictionary.ToDictionary(x => x.Value, x => x.Key);
        }

        public static void Set<T1, T2>(this IDictionary<T1, T2> dictionary, T1 key, T2 value)
        {
            if (dictionary.ContainsKey(key))
                dictionary[key] = value;
            else
                dictionary.Add(key,value);
        }
    }
}
