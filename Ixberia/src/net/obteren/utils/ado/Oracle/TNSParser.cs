using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace net.obteren.utils.ado.Oracle
{
    /// <summary>
    /// Reads the net service names (aliases) of the Oracle client's tnsnames.ora, found through TNS_ADMIN or ORACLE_HOME.
    /// </summary>
    public static class TNSParser
    {
        /// <summary>
        /// One net service name.
        /// </summary>
        public class TNSEntry
        {
            public TNSEntry(string name, string description)
            {
                Name = name;
                Description = description;
            }

            /// <summary>
            /// The alias, as used for "Data Source".
            /// </summary>
            public string Name { get; }

            /// <summary>
            /// The connect descriptor, ex: "(DESCRIPTION=(ADDRESS=...)...)".
            /// </summary>
            public string Description { get; }
        }

        /// <summary>
        /// All the entries of tnsnames.ora (none if it is not found).
        /// </summary>
        public static TNSEntry[] GetAllEntries()
        {
            string file = FindTnsNames();
            return file == null ? new TNSEntry[0] : Parse(File.ReadAllText(file));
        }

        private static string FindTnsNames()
        {
            foreach (string dir in new[] { Environment.GetEnvironmentVariable("TNS_ADMIN"),
                Environment.GetEnvironmentVariable("ORACLE_HOME") == null ? null : Path.Combine(Environment.GetEnvironmentVariable("ORACLE_HOME"), "network", "admin") })
            {
                if (string.IsNullOrEmpty(dir))
                    continue;
                string file = Path.Combine(dir, "tnsnames.ora");
                if (File.Exists(file))
                    return file;
            }
            return null;
        }

        /// <summary>
        /// Splits the text of a tnsnames.ora into its entries: "alias[, alias] = (descriptor)".
        /// </summary>
        internal static TNSEntry[] Parse(string text)
        {
            text = Regex.Replace(text, "#.*", "");
            List<TNSEntry> entries = new List<TNSEntry>();
            int pos = 0;
            while (pos < text.Length)
            {
                int eq = text.IndexOf('=', pos);
                int open = eq == -1 ? -1 : text.IndexOf('(', eq);
                if (open == -1)
                    break;
                int depth = 0, end = open;
                for (; end < text.Length; end++)
                {
                    if (text[end] == '(')
                        depth++;
                    else if (text[end] == ')' && --depth == 0)
                        break;
                }
                string descriptor = Regex.Replace(text.Substring(open, Math.Min(end + 1, text.Length) - open), @"\s+", "");
                foreach (string alias in text.Substring(pos, eq - pos).Split(','))
                    if (alias.Trim().Length > 0)
                        entries.Add(new TNSEntry(alias.Trim(), descriptor));
                pos = end + 1;
            }
            return entries.ToArray();
        }
    }
}
