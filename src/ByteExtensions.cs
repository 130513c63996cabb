/*
 * Splits a byte into eight booleans, least significant bit first; for example 5 gives true, false,
 * true, then five falses.
 */
using System;
using System.Linq;

namespace MIBENIX.Connect
{
    public static class ByteExtensions
    {
        public static bool[] ToBoolArray(this byte source, int pad = 8) {
            return Convert.ToString(source, 2)
                .PadLeft(pad, '0')
                .Reverse()
                .Select(v => v == '1')
                .ToArray();
        }

    }
}
