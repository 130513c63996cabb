/*
 * Strips every 'h' and parses the rest as hex, so "A5h" gives 165.
 */
using System;

namespace MIBENIX.Connect
{
    public static class StringExtensions
    {
        public static byte ToByte(this string source) {
            return (byte)Convert.ToInt32(source.Replace("h", ""), 16);
        }
    }
}
