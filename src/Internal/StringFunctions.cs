/*
 * Thin wrappers over String.Substring and Replace that pass their arguments straight through, so a
 * null string or an out-of-range index or length throws just as Substring does.
 */
using System;

namespace Shareable.Internal
{
    static class StringFunctions
    {
        public static String left(String param, int length)
        {
            return param.Substring(0, length);
        }

        public static string replace(String param, String oldText, String newText)
        {
            return param.Replace(oldText, newText);
        }

        public static string right(String param, int length)
        {
            // For "abcdef" and length 2 the start is 6 - 2 = 4, giving "ef".
            return param.Substring(param.Length - length, length);
        }
        public static String mid(String param, int startIndex, int length)
        {
            return param.Substring(startIndex, length);
        }
        public static String mid(String param, int startIndex)
        {
            return param.Substring(startIndex);
        }
    }
}
