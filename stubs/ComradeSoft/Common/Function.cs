// Stand-in for the maker's common library (ComradeSoft.Common.Function): text and time helpers.
using System;
using System.Text.RegularExpressions;

namespace ComradeSoft.Common
{
    public static class Function
    {
        /// <summary>Removes characters a platform field can't take: emoji and other symbols,
        /// control characters, quotes and backslashes.</summary>
        public static string RegexChar(this string s)
        {
            if (string.IsNullOrEmpty(s)) return s ?? "";
            return Regex.Replace(s, @"[\p{Cs}\p{So}\p{Cc}\p{Cf}'""\\]", "").Trim();
        }

        /// <summary>Unix time of a local time: kind 1 gives seconds, any other kind milliseconds.</summary>
        public static string GetTimestamp(DateTime d, int kind)
        {
            var offset = new DateTimeOffset(DateTime.SpecifyKind(d, DateTimeKind.Local));
            return (kind == 1 ? offset.ToUnixTimeSeconds() : offset.ToUnixTimeMilliseconds()).ToString();
        }
    }
}
