using System;
using System.Collections.Generic;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// The SQL dialect of a vendor.
    /// </summary>
    public abstract class WrSyntax : IWrSyntax
    {
        /// <summary>
        /// Escapes a string so it can be placed in a select as a literal.
        /// </summary>
        public abstract string EncodeSelect(string select);

        public abstract string ConvertSelect(string select);

        public abstract string SafeTableName(string tableName);

        public abstract string SafeColumnName(string columnName);

        public abstract string SafeTableColumnName(string tableName, string columnName);

        /// <summary>
        /// The reserved words of the dialect (names that must be quoted).
        /// </summary>
        public virtual string[] ReservedKeyWords()
        {
            return new string[0];
        }

        /// <summary>
        /// Quotes a name that is not a plain identifier or is a reserved word; a name already quoted is kept.
        /// </summary>
        protected static string QuoteName(string name, char open, char close, ICollection<string> reservedWords)
        {
            if (string.IsNullOrEmpty(name) || (name[0] == open && name[name.Length - 1] == close))
                return name;
            bool quote = char.IsDigit(name[0]) || reservedWords.Contains(name.ToUpperInvariant());
            foreach (char c in name)
                quote |= !char.IsLetterOrDigit(c) && c != '_';
            return quote ? open + name + close : name;
        }

        /// <summary>
        /// Quotes "schema.table" part by part.
        /// </summary>
        protected static string QuoteTableName(string tableName, Func<string, string> quote)
        {
            int ind = tableName.IndexOf('.');
            return ind == -1 ? quote(tableName) : quote(tableName.Substring(0, ind)) + "." + quote(tableName.Substring(ind + 1));
        }
    }
}
