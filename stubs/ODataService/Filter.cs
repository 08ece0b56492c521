// Stand-in (stubs/) for an OData service: the $filter expressions it evaluates (eq, ne, gt, ge, lt, le, and, or,
// not, parentheses; contains, startswith, endswith and v1-3's substringof; literals of both protocol versions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ODataService
{
    internal class Filter
    {
        private static readonly Regex token = new Regex(
            @"\s*(?:(?<str>'(?:[^']|'')*')|(?<typed>(?:datetime|datetimeoffset|guid|time)'[^']*')|(?<num>-?\d+(?:\.\d+)?(?:[eE][+-]?\d+)?[LlMmDdFf]?)|(?<name>[A-Za-z_][A-Za-z0-9_./]*)|(?<sym>[(),]))");

        private readonly List<string> tokens = new List<string>();
        private int pos;

        private Filter(string text)
        {
            int at = 0;
            while (at < text.Length)
            {
                if (char.IsWhiteSpace(text[at])) { at++; continue; }
                Match m = token.Match(text, at);
                if (!m.Success || m.Index != at && text.Substring(at, m.Index - at).Trim().Length > 0)
                    throw new FormatException("Syntax error in $filter at " + at + ": " + text);
                tokens.Add(m.Value.Trim());
                at = m.Index + m.Length;
            }
        }

        /// <summary>True if the entity (its values by property name) passes the filter.</summary>
        internal static bool Matches(string text, IDictionary<string, object> entity)
        {
            Filter f = new Filter(text);
            object result = f.Or(entity);
            if (f.pos != f.tokens.Count)
                throw new FormatException("Syntax error in $filter near '" + f.tokens[f.pos] + "'");
            return result is bool && (bool)result;
        }

        private string Peek { get { return pos < tokens.Count ? tokens[pos] : null; } }

        private string Next()
        {
            if (pos >= tokens.Count)
                throw new FormatException("$filter ends too soon");
            return tokens[pos++];
        }

        private object Or(IDictionary<string, object> e)
        {
            object left = And(e);
            while (Peek == "or") { Next(); object right = And(e); left = True(left) || True(right); }
            return left;
        }

        private object And(IDictionary<string, object> e)
        {
            object left = Not(e);
            while (Peek == "and") { Next(); object right = Not(e); left = True(left) && True(right); }
            return left;
        }

        private object Not(IDictionary<string, object> e)
        {
            if (Peek == "not") { Next(); return !True(Not(e)); }
            return Compare(e);
        }

        private object Compare(IDictionary<string, object> e)
        {
            object left = Primary(e);
            string op = Peek;
            if (op == "eq" || op == "ne" || op == "gt" || op == "ge" || op == "lt" || op == "le")
            {
                Next();
                object right = Primary(e);
                if (left == null || right == null)
                    return op == "eq" ? left == right : op == "ne" ? left != right : false;
                int c = System.Collections.Comparer.DefaultInvariant.Compare(Comparable(left), Comparable(right));
                switch (op)
                {
                    case "eq": return c == 0;
                    case "ne": return c != 0;
                    case "gt": return c > 0;
                    case "ge": return c >= 0;
                    case "lt": return c < 0;
                    default: return c <= 0;
                }
            }
            return left;
        }

        private object Primary(IDictionary<string, object> e)
        {
            string t = Next();
            if (t == "(")
            {
                object v = Or(e);
                Expect(")");
                return v;
            }
            if (t[0] == '\'')
                return t.Substring(1, t.Length - 2).Replace("''", "'");
            if (char.IsDigit(t[0]) || t[0] == '-')
            {
                char last = char.ToUpperInvariant(t[t.Length - 1]);
                string number = char.IsLetter(last) ? t.Substring(0, t.Length - 1) : t;
                return decimal.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
            int q = t.IndexOf('\'');
            if (q > 0)
            {
                string kind = t.Substring(0, q), value = t.Substring(q + 1, t.Length - q - 2);
                if (kind == "guid")
                    return value;
                if (kind == "time")
                    return System.Xml.XmlConvert.ToTimeSpan(value);
                return DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            }
            switch (t)
            {
                case "true": return true;
                case "false": return false;
                case "null": return null;
                // This stub accepts contains and substringof under every protocol version, while
                // OData v4 defines only contains and v1-3 only substringof; substringof takes the
                // searched-for text first, contains takes it second.
                case "contains":
                case "substringof":
                case "startswith":
                case "endswith":
                    Expect("(");
                    object a = Or(e);
                    Expect(",");
                    object b = Or(e);
                    Expect(")");
                    string s1 = Convert.ToString(a, CultureInfo.InvariantCulture) ?? "", s2 = Convert.ToString(b, CultureInfo.InvariantCulture) ?? "";
                    if (t == "substringof")
                        return s2.Contains(s1);
                    return t == "contains" ? s1.Contains(s2) : t == "startswith" ? s1.StartsWith(s2, StringComparison.Ordinal) : s1.EndsWith(s2, StringComparison.Ordinal);
            }
            // Any name not handled above is looked up as a property, so the arithmetic operators
            // (add, sub, mul, div, mod) and functions such as tolower or length, which OData
            // defines, end in a FormatException here.
            object propertyValue;
            if (!e.TryGetValue(t, out propertyValue))
                throw new FormatException("No property '" + t + "'");
            return propertyValue;
        }

        private void Expect(string t)
        {
            if (Next() != t)
                throw new FormatException("'" + t + "' expected in $filter");
        }

        private static bool True(object v)
        {
            return v is bool && (bool)v;
        }

        /// <summary>Numbers as decimals, dates as UTC, the rest as they are.</summary>
        private static object Comparable(object v)
        {
            if (v is int || v is long || v is short || v is byte || v is double || v is float)
                return Convert.ToDecimal(v, CultureInfo.InvariantCulture);
            if (v is DateTimeOffset)
                return ((DateTimeOffset)v).UtcDateTime;
            return v;
        }
    }
}
