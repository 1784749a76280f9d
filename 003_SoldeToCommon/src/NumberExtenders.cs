using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SoldeTo.Common
{
    /// <summary>
    /// A number written as Word writes list and sequence numbers: in Roman numerals, or in
    /// letters (27 is "AA").
    /// </summary>
    public static class NumberExtenders
    {
        public static string ToRoman(this int number)
        {
            if (number < 1) return number.ToString();
            int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
            string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
            var result = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
                while (number >= values[i]) { result.Append(numerals[i]); number -= values[i]; }
            return result.ToString();
        }

        public static string ToAlphabetical(this int number)
        {
            if (number < 1) return number.ToString();
            return new string((char)('A' + (number - 1) % 26), (number - 1) / 26 + 1);
        }

        /// <summary>
        /// The first element of each key, in order.
        /// </summary>
        public static IEnumerable<T> DistinctBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key)
        {
            var seen = new HashSet<TKey>();
            return source.Where(x => seen.Add(key(x)));
        }
    }
}
