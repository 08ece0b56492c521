/*
 * Provides text helpers for several jobs: wrapping long lines, backslash escaping and unescaping,
 * hex output, identifier checks, and turning spreadsheet-style wildcard patterns into SQL LIKE or
 * regular-expression patterns. It also re-encodes URLs and masks passwords in connection strings.
 * Every method is static and works only on its arguments. The shared state is the hex digit table
 * and four precompiled password patterns. buildMessage passes connection strings through
 * ScrubPassword, so password and pwd values are masked in its output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixberia.net.obteren.utils
{
    public static class StringUtils
    {
        private static readonly char[] hexArray = "0123456789ABCDEF".ToCharArray();

        public static string InsertLineBreaks(string str, int indexBreakAfter)
        {
            StringBuilder buf = new StringBuilder();
            for (int ii = 0; ii < str.Length;)
            {
                // The remainder is no longer than indexBreakAfter, so it is appended whole.
                if (ii + indexBreakAfter >= str.Length)
                {
                    buf.Append(str.Substring(ii));
                    break;
                }

                // Breaks at the first space at or beyond indexBreakAfter characters into the
                // current line. For "aaa bbb ccc" with 2, the spaces found are at 3 and then 7,
                // giving "aaa \nbbb \nccc"; a line with no later space runs to the end unbroken.
                int space = str.IndexOf(' ', ii + indexBreakAfter);
                if (space == -1)
                {
                    buf.Append(str.Substring(ii));
                    break;
                }

                // The space stays at the end of the line, before the newline.
                buf.Append(str.Substring(ii, space - ii + 1)).Append('\n');
                ii = space + 1;
            }

            return buf.ToString();
        }

        // add escape chars in front of any char in escapes
        public static string ConvertToEscape(string src, char[] escapes)
        {
            StringBuilder resp = new StringBuilder();
            foreach (char c in src)
            {
                // Backslash is always escaped too, so ConvertToUnEscape with the same escapes can
                // tell an escape from a literal backslash.
                bool escapeIt = (c == '\\');
                if (!escapeIt)
                    foreach (char c1 in escapes)
                        if (c1 == c)
                        {
                            escapeIt = true;
                            break;
                        }

                if (escapeIt)
                    resp.Append('\\');
                resp.Append(c);
            }

            return resp.ToString();
        }

        // removes escape chars in front of backslashes and any char in escapes
        public static string ConvertToUnEscape(string src, char[] escapes)
        {
            StringBuilder resp = new StringBuilder();
            for (int ii = 0; ii < src.Length; ii++)
            {
                char c = src[ii];
                if (c != '\\')
                {
                    resp.Append(c);
                    continue;
                }
                // A lone backslash at the very end has nothing to escape and is copied as is.
                if (ii == src.Length - 1)
                {
                    resp.Append(c);
                    continue;
                }

                char c1 = src[ii + 1];
                bool escapeIt = (c1 == '\\');
                if (!escapeIt)
                    foreach (char c2 in escapes)
                        if (c2 == c1)
                        {
                            escapeIt = true;
                            break;
                        }

                Trap.trap(!escapeIt);
                // A backslash before a character outside the escape set is kept with it: with
                // escapes {','}, backslash-comma gives a comma but backslash-n stays as both
                // characters.
                if (escapeIt)
                    resp.Append(c1);
                else
                    resp.Append(c).Append(c1);
                // Both characters of the pair are consumed, so backslash, backslash, comma gives
                // backslash, comma, and that comma is not treated as escaped.
                ++ii;
            }
            return resp.ToString();
        }

        public static string BytesToHex(byte[] bytes)
        {
            char[] hexChars = new char[bytes.Length * 2];
            for (int j = 0; j < bytes.Length; j++)
            {
                // Each byte becomes two upper-case hex digits, high nibble first: 0x3C gives "3C".
                uint v = (uint) bytes[j] & 0xFF;
                hexChars[j * 2] = hexArray[(int) (v >> 4)];
                hexChars[j * 2 + 1] = hexArray[(int) (v & 0x0F)];
            }
            return new string(hexChars);
        }

        public static bool IsValidVarName(string name)
        {
            if (name.Length == 0)
                return false;

            // A leading digit is rejected; because Char.IsLetterOrDigit is used, any Unicode
            // letter or digit counts, not only ASCII.
            if (char.IsDigit(name[0]))
                return false;

            foreach (char c in name)
                if (!(Char.IsLetterOrDigit(c) || c == '_'))
                    return false;

            return true;
        }

        // convert all non alpha chars to _
        public static string MakeValidVarName(string name)
        {
            name = name.Replace(' ', '_');

            StringBuilder buf = new StringBuilder();
            foreach (char c in name)
                if (Char.IsLetterOrDigit(c) || c == '_')
                    buf.Append(c);
                else
                    buf.Append('_');

            // Empty input gives "_", and a leading digit gets an underscore in front: "3 a-b"
            // becomes "3_a_b" and then "_3_a_b", which passes IsValidVarName.
            if (buf.Length == 0)
                buf.Append('_');
            else if (char.IsDigit(buf[0]))
                buf.Insert(0, '_');

            return buf.ToString();
        }

        // * = % in sql
        // ? = _ in sql
        // ~ = escape char -- add it to any that match % or _
        // add escape before any backslashes since they are not wildcards
        //   and double back slashes on note list of escape chars.

        public static string ConvertExcelWildToSqlSelect(string wildString, bool wildcardsAtEnds)
        {
            // noWild is true when no surrounding % is wanted: either wildcardsAtEnds is off, or
            // the pattern already starts and ends with * or ?. With wildcardsAtEnds on, "abc"
            // becomes "%abc%", "*abc?" becomes "%abc_" with nothing added, and an empty pattern
            // becomes "%%".
            bool noWild = (!wildcardsAtEnds || (wildString.Length > 0 && (wildString[0] == '*' || wildString[0] == '?') && (wildString[wildString.Length - 1] == '*' || wildString[wildString.Length - 1] == '?')));

            StringBuilder newPat = new StringBuilder(noWild ? "" : "%");
            for (int ii = 0; ii < wildString.Length; ii++)
            {
                char c = wildString[ii];
                switch (c)
                {
                    case '~':
                        Trap.trap();
                        // A ~ makes the next character literal, and a trailing ~ with nothing
                        // after it is dropped. After ~, %, _ and backslash get a backslash prefix,
                        // and other characters are lower-cased.
                        if (++ii >= wildString.Length)
                            continue;
                        Trap.trap();

                        if ("%_\\".IndexOf(wildString[ii]) != -1)
                            newPat.Append('\\').Append(wildString[ii]);
                        else
                            newPat.Append(Char.ToLower(wildString[ii]));
                        continue;

                    case '*':
                        newPat.Append('%');
                        continue;

                    case '?':
                        newPat.Append('_');
                        continue;

                    // Characters special in the LIKE pattern are prefixed with a backslash even
                    // without ~, so backslash doubles and % and _ each get a backslash in front.
                    case '\\':
                        newPat.Append("\\\\");
                        continue;

                    case '%':
                        newPat.Append("\\%");
                        continue;

                    case '_':
                        newPat.Append("\\_");
                        continue;

                    default:
                        newPat.Append(wildString[ii]);
                        continue;
                }
            }
            if (!noWild)
                newPat.Append('%');

            return newPat.ToString();
        }

        // * = .*
        // ? = .
        // ~ = ~
        // add escape before any backslashes since they are not wildcards
        //   and double back slashes on note list of escape chars.

        public static string ConvertExcelWildToRegExp(string wildString, bool wildcardsAtEnds)
        {
            // Here noWild selects anchoring. The result is wrapped in ^ and $ when wildcardsAtEnds
            // is off or the pattern already begins and ends with a wildcard; otherwise it stays
            // unanchored so it can match anywhere. "a*b" with wildcardsAtEnds off gives "^a.*b$",
            // while "ab" with it on gives "ab".
            bool noWild = (!wildcardsAtEnds || (wildString.Length > 0 && (wildString[0] == '*' || wildString[0] == '?') && (wildString[wildString.Length - 1] == '*' || wildString[wildString.Length - 1] == '?')));

            StringBuilder newPat = new StringBuilder(noWild ? "^" : "");
            for (int ii = 0; ii < wildString.Length; ii++)
            {
                char c = wildString[ii];
                switch (c)
                {
                    case '*':
                        newPat.Append(".*");
                        continue;

                    case '?':
                        newPat.Append(".");
                        continue;

                    case '~':
                        if (++ii >= wildString.Length)
                            continue;
                        Trap.trap();

                        // After ~, regex metacharacters, including * and ?, are escaped so they
                        // match literally; other characters are lower-cased.
                        if ("+()^$.{}[]|\\*?".IndexOf(wildString[ii]) != -1)
                            newPat.Append('\\').Append(wildString[ii]);
                        else
                            newPat.Append(Char.ToLower(wildString[ii]));
                        continue;

                    default:
                        // Metacharacters other than * and ? are escaped, so "a.b" gives a,
                        // backslash, dot, b and matches a literal dot.
                        if ("+()^$.{}[]|\\".IndexOf(wildString[ii]) != -1)
                            newPat.Append('\\').Append(wildString[ii]);
                        else
                            newPat.Append(wildString[ii]);
                        continue;
                }
            }
            if (noWild)
                newPat.Append('$');

            return newPat.ToString();
        }

        /// <summary>
        /// Re-encodes the path segments and query values of a URL and returns the input unchanged
        /// when it has no '?'. Each segment and value is unescaped before escaping, so text already
        /// percent-encoded is not encoded twice. An IndexOutOfRangeException while parsing also
        /// returns the input unchanged.
        /// </summary>
        public static string URLEncode(string location)
        {
            try
            {
                String tempLocation = "";
                String[] s = location.Split('?');
                if (s.Length < 2)
                    return location;
                String[] param = s[1].Split('&');
                Dictionary<String, String> map = new Dictionary<String, String>();
                for (int i = 0; i < param.Length; i++)
                {
                    String[] d;
                    if (param[i].Contains('='))
                    {
                        // The value keeps all text after the first '='; a repeated key with
                        // '=' overwrites the earlier value.
                        d = param[i].Split(new char[] { '=' }, 2);
                        map[d[0]] = d[1];
                    }
                    else
                    {
                        // A piece without '=' is treated as part of the previous value that held
                        // '&': for "a=1&2", "a=1" and "2" are rejoined so key a gets "1&2". If the
                        // first piece has no '=', i - 1 is -1 and the outer catch returns the
                        // input.
                        param[i - 1] = param[i - 1] + "&" + param[i];
                        d = param[i - 1].Split(new char[] { '=' }, 2);
                        //throws error if d[0] is duplicate
                        try
                        {
                            map.Add(d[0], d[1]);
                        }
                        catch (ArgumentException)
                        {
                            // Rejoining re-adds the key stored from the previous piece, so Add
                            // throws and the joined value replaces the earlier one.
                            map[d[0]] = d[1];
                        }
                    }
                }
                String[] hostFolders = s[0].Split('/');
                foreach (String host in hostFolders)
                {
                    // Splitting on '/' leaves "http:" followed by empty segments from "//". The
                    // scheme is re-emitted with "//", segments like "host:8080" are kept
                    // unescaped, and empty segments are dropped.
                    if (host.CompareTo("http:") == 0 || host.CompareTo("https:") == 0)
                        tempLocation += host + "//";
                    else if (Regex.IsMatch(host, ":(\\d{2,4})"))
                        tempLocation += (host.StartsWith("/") ? host.Substring(1) : host) + "/";
                    else if (host.CompareTo("") != 0)
                        tempLocation += Uri.EscapeDataString(Uri.UnescapeDataString(host)) + "/";
                }
                // Removes the '/' added after the last segment.
                tempLocation = tempLocation.Substring(0, tempLocation.Length - 1);
                tempLocation += "?";
                foreach (KeyValuePair<String, String> keyValue in map)
                {
                    // Keys are written as they are; only values are re-escaped, and the final '&'
                    // is trimmed below.
                    tempLocation += keyValue.Key + "=" + Uri.EscapeDataString(Uri.UnescapeDataString(keyValue.Value)) + "&";
                }
                tempLocation = tempLocation.EndsWith("&") ? tempLocation.Substring(0, tempLocation.Length - 1) : tempLocation;
                return tempLocation;
            }
            catch (IndexOutOfRangeException)
            {
                return location;
            }
        }

        /// <summary>
        /// username is retained.. only password, pwd hidden
        /// </summary>
        /// <param name="connStr"></param>
        /// <returns></returns>
        public static string ScrubPassword(string connStr)
        {
            if(String.IsNullOrEmpty(connStr))
            {
                return connStr;
            }
            // The greedy first group makes the pattern replace only the last password= entry,
            // masking its value up to the next ';' and writing the key in lower case.
            // "Server=s;Password=abc;User Id=u" becomes "Server=s;password=*****;User Id=u".
            // Without a following ';', the second pattern masks everything to the end.
            if(patternPassword1.IsMatch(connStr))
            {
                connStr = patternPassword1.Replace(connStr, "$1password=*****;$2");
            }
            else if(patternPassword2.IsMatch(connStr))
            {
                connStr = patternPassword2.Replace(connStr, "$1password=*****");
            }
            // pwd is checked separately, so a string with both keys has both masked; the inserted
            // password=***** text cannot match pwd=.
            if (patternPwd1.IsMatch(connStr))
            {
                connStr = patternPwd1.Replace(connStr, "$1pwd=*****;$2");
            }
            else if(patternPwd2.IsMatch(connStr))
            {
                connStr = patternPwd2.Replace(connStr, "$1pwd=*****");
            }
            return connStr;
        }

        /// <summary>
        /// These static fields are declared after ScrubPassword but are initialized before
        /// ScrubPassword first reads them.
        /// </summary>
        private static readonly Regex patternPassword1 = new Regex("(.*)password=.*?;(.*)", RegexOptions.IgnoreCase);
        private static readonly Regex patternPassword2 = new Regex("(.*)password=.*", RegexOptions.IgnoreCase);
        private static readonly Regex patternPwd1 = new Regex("(.*)pwd=.*?;(.*)", RegexOptions.IgnoreCase);
        private static readonly Regex patternPwd2 = new Regex("(.*)pwd=.*", RegexOptions.IgnoreCase);

        public static string buildMessage(string connectorClass, string connectionString, string serverName, string databaseName)
        {
            StringBuilder sb = new StringBuilder();
            // Each non-empty part adds a key=value; pair, so all-empty input gives an empty
            // string.
            if(!String.IsNullOrEmpty(connectorClass))
            {
                sb.Append("connectorclass=" + connectorClass + ";");
            }
            if(!String.IsNullOrEmpty(connectionString))
            {
                sb.Append("connectionstring=" + StringUtils.ScrubPassword(connectionString) + ";");
            }
            if(!String.IsNullOrEmpty(serverName))
            {
                sb.Append("server=" + serverName + ";");
            }
            if(!String.IsNullOrEmpty(databaseName))
            {
                sb.Append("database=" + databaseName + ";");
            }
            return sb.ToString();
        }
    }
}
