using System;

namespace Constructor.Utilities
{
    public static class StringUtil
    {
        public static string StripAt(this string str, string stripAt)
        {
            // Returns the text before the first stripAt, or the whole string if it is absent. For
            // example, "a.b.c" with "." gives "a".
            return str?.Split(new[] {stripAt}, StringSplitOptions.None)[0];
        }

        public static string ToAlphanumeric(this string str)
        {
            // Keeps letters and digits only, and passes null through.
            return str == null ? null : new string(Array.FindAll(str.ToCharArray(), char.IsLetterOrDigit));
        }

        public static string ToCodeLiteral(this string str)
        {
            // A quoted C# string literal with backslashes, quotes and line breaks escaped; null
            // gives the null keyword.
            if (str == null) return "null";
            return "\"" + str.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n") + "\"";
        }
    }
}
