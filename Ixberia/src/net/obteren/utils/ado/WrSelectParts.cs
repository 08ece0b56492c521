using System.Text.RegularExpressions;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// Splits a select in the form the callers build for the vendor syntaxes: a select with " top N" appended
    /// (ex: "select a, b from t top 10") asks for the first N rows, a select with " count" appended asks for the
    /// number of rows.
    /// </summary>
    public class WrSelectParts
    {
        private static readonly Regex regexStart = new Regex(@"^\s*(select(\s+distinctrow|\s+distinct|\s+all)?)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex regexTop = new Regex(@"\s+top\s+(\d+)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex regexCount = new Regex(@"\s+count\s*$", RegexOptions.IgnoreCase);

        public WrSelectParts(string select)
        {
            Match m = regexTop.Match(select);
            if (m.Success)
            {
                HasTop = true;
                NumTop = int.Parse(m.Groups[1].Value);
                select = select.Substring(0, m.Index);
            }
            else
            {
                m = regexCount.Match(select);
                if (m.Success)
                {
                    // the body of a count is the whole select, to be used as a sub-select.
                    HasCount = true;
                    SelectStart = "";
                    SelectBody = select.Substring(0, m.Index).Trim();
                    return;
                }
            }
            m = regexStart.Match(select);
            SelectStart = m.Success ? m.Groups[1].Value : "";
            SelectBody = select.Substring(m.Success ? m.Length : 0).Trim();
        }

        /// <summary>
        /// True if " top N" was appended.
        /// </summary>
        public bool HasTop { get; }

        /// <summary>
        /// The N of " top N".
        /// </summary>
        public int NumTop { get; }

        /// <summary>
        /// True if " count" was appended.
        /// </summary>
        public bool HasCount { get; }

        /// <summary>
        /// "select", "select distinct", "select all" or "select distinctrow" as written; empty for a count.
        /// </summary>
        public string SelectStart { get; }

        /// <summary>
        /// What follows SelectStart, without the appended part; for a count the whole select.
        /// </summary>
        public string SelectBody { get; }
    }
}
