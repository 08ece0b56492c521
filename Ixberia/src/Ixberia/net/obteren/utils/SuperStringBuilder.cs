/*
 * Extension methods let a StringBuilder be searched, prefix-tested and sliced much like a string.
 * The overloads without a start position pass on to the startIndex versions: IndexOf starts at 0
 * and LastIndexOf at the last index, so all search logic sits in the four startIndex methods. The
 * string searches skip positions whose first character differs, then compare the rest, returning
 * the first match found or -1. The Trap.trap calls have empty bodies and do not change any result.
 */
using System;
using System.Text;

namespace Ixberia.net.obteren.utils
{
    /// <summary>
    /// StringBuilder versions of the string search helpers, comparing char by char with ordinal
    /// matching and no copy to a string.
    /// </summary>
    public static class SuperStringBuilder
    {
        public static int IndexOf(this StringBuilder buf, char value) { return IndexOf(buf, value, 0); }

        public static int IndexOf(this StringBuilder buf, string value) { return IndexOf(buf, value, 0); }

        /// <summary>
        /// startIndex is not checked: a value at or past the length returns -1 because the loop
        /// never runs, and a negative one throws from the indexer.
        /// </summary>
        public static int IndexOf(this StringBuilder buf, char value, int startIndex)
        {
            int count = buf.Length;
            for (int ii = startIndex; ii < count; ii++)
                if (buf[ii] == value)
                    return ii;
            return -1;
        }

        public static int IndexOf(this StringBuilder buf, string value, int startIndex)
        {
            int valCount = value.Length;
            // The last start position that still leaves room for the whole value; for buf length 5
            // and value length 2, positions 0 to 3 are tried. An empty value throws on value[0].
            int count = buf.Length - valCount + 1;
            // Worked example: buf "abcab", value "ab", startIndex 1 gives count 4, so positions 1
            // to 3 are tried; 3 matches and is returned. A value longer than buf makes count zero
            // or less, giving -1.
            for (int ii = startIndex; ii < count; ii++)
            {
                if (buf[ii] != value[0])
                    continue;

                bool matches = true;
                for (int iii = 1; iii < valCount; iii++)
                    if (buf[ii + iii] != value[iii])
                    {
                        matches = false;
                        break;
                    }

                if (matches)
                    return ii;
            }

            return -1;
        }

        public static int LastIndexOf(this StringBuilder buf, char value)
        {
            Trap.trap();
            // On an empty builder startIndex is -1, so the char search returns -1 without reading
            // any character.
            return LastIndexOf(buf, value, buf.Length - 1);
        }

        public static int LastIndexOf(this StringBuilder buf, string value)
        {
            Trap.trap();
            return LastIndexOf(buf, value, buf.Length - 1);
        }

        public static int LastIndexOf(this StringBuilder buf, char value, int startIndex)
        {
            Trap.trap();
            for (int ii = startIndex; ii >= 0; ii--)
                if (buf[ii] == value)
                {
                    Trap.trap();
                    return ii;
                }

            Trap.trap();
            return -1;
        }

        public static int LastIndexOf(this StringBuilder buf, string value, int startIndex)
        {
            Trap.trap();
            int valCount = value.Length;
            // The value must end at or before startIndex, so the search starts at startIndex minus
            // its length plus one.
            int count = startIndex - valCount + 1;

            // Worked example: buf "abcab", value "ab", startIndex 3 gives count 2; position 2
            // ('c') and 1 ('b') fail, and 0 matches. With startIndex 4, count is 3 and 3 matches
            // first.
            for (int ii = count; ii >= 0; ii--)
            {
                if (buf[ii] != value[0])
                    continue;

                bool matches = true;
                for (int iii = 1; iii < valCount; iii++)
                    if (buf[ii + iii] != value[iii])
                    {
                        Trap.trap();
                        matches = false;
                        break;
                    }

                if (matches)
                    return ii;
            }

            Trap.trap();
            return -1;
        }

        /// <summary>
        /// The default CurrentCulture lands in the ordinal branch of the switch below.
        /// </summary>
        public static bool StartsWith(this StringBuilder buf, string value) { return StartsWith(buf, value, StringComparison.CurrentCulture); }

        public static bool StartsWith(this StringBuilder buf, string value, StringComparison comparisonType)
        {
            // An empty value passes this check and the loops below never run, so it returns true.
            if (buf.Length < value.Length)
                return false;

            int valCount = value.Length;
            switch (comparisonType)
            {
                // Culture-sensitive modes are compared ordinally here, char by char.
                case StringComparison.CurrentCulture:
                case StringComparison.InvariantCulture:
                case StringComparison.Ordinal:
                    for (int ii = 0; ii < valCount; ii++)
                        if (buf[ii] != value[ii])
                            return false;
                    break;

                case StringComparison.CurrentCultureIgnoreCase:
                case StringComparison.InvariantCultureIgnoreCase:
                case StringComparison.OrdinalIgnoreCase:
                    Trap.trap();
                    // Char.ToLower here uses the current culture for all three ignore-case modes,
                    // including OrdinalIgnoreCase.
                    for (int ii = 0; ii < valCount; ii++)
                        if (Char.ToLower(buf[ii]) != Char.ToLower(value[ii]))
                            return false;
                    break;

                default:
                    throw new ArgumentException(String.Format("unknown comparisonType {0}", comparisonType));
            }

            return true;
        }

        /// <summary>
        /// The length is the rest of the builder from startIndex, so startIndex equal to Length
        /// asks for zero characters.
        /// </summary>
        public static StringBuilder SubstringBuilder(this StringBuilder buf, int startIndex) { return SubstringBuilder(buf, startIndex, buf.Length - startIndex); }

        /// <summary>
        /// Copies the whole builder to a string first, then the range; capacity is set to the
        /// length.
        /// </summary>
        public static StringBuilder SubstringBuilder(this StringBuilder buf, int startIndex, int length) { return new StringBuilder(buf.ToString(), startIndex, length, length); }

        public static StringBuilder SubstringBuilder(this string srcString, int startIndex) { return SubstringBuilder(srcString, startIndex, srcString.Length - startIndex); }

        /// <summary>
        /// Unlike the StringBuilder overload, the source is already a string, so no extra copy is
        /// made before taking the range.
        /// </summary>
        public static StringBuilder SubstringBuilder(this string srcString, int startIndex, int length) { return new StringBuilder(srcString, startIndex, length, length); }
    }
}
