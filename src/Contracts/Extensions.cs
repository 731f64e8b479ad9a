/*
 * The blank tests treat null, empty and whitespace-only strings alike, so IsBlank(null) is true.
 * ToBiArray flattens a dictionary into a rows-by-two array.
 */
using System.Collections.Generic;

namespace GARRALIN.DataInsight.Database.Edx.Contracts
{
    public static class Extensions
    {
        public static bool IsBlank(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNotBlank(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// Two columns, name then value, one row per entry.
        /// </summary>
        public static object[,] ToBiArray(this IDictionary<string, object> dictionary)
        {
            // Rows follow the dictionary's enumeration order. For example, {freq: "Q", units:
            // "USD"} gives [freq, Q] then [units, USD]. An empty dictionary gives a 0-by-2 array.
            var result = new object[dictionary.Count, 2];
            var row = 0;
            foreach (var pair in dictionary)
            {
                result[row, 0] = pair.Key;
                result[row, 1] = pair.Value;
                row++;
            }
            return result;
        }
    }
}
