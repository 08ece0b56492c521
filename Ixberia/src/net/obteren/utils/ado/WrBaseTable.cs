using System;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A table or view and its columns.
    /// </summary>
    public abstract class WrBaseTable : IComparable
    {
        protected WrBaseTable(string schema, string name, string description, bool isSystem, WrColumn[] columns)
        {
            Schema = schema;
            Name = name;
            Description = description;
            IsSystem = isSystem;
            Columns = columns;
        }

        /// <summary>
        /// The schema (owner), null or empty for the default schema.
        /// </summary>
        public string Schema { get; }

        public string Name { get; }

        public string Description { get; }

        /// <summary>
        /// True for a table of the database system itself.
        /// </summary>
        public bool IsSystem { get; }

        /// <summary>
        /// The columns (null if not read).
        /// </summary>
        public WrColumn[] Columns { get; }

        /// <summary>
        /// "schema.name", or the name if there is no schema.
        /// </summary>
        public string FullName => string.IsNullOrEmpty(Schema) ? Name : Schema + "." + Name;

        /// <summary>
        /// Orders by full name, ignoring case.
        /// </summary>
        public int CompareTo(object obj)
        {
            WrBaseTable other = obj as WrBaseTable;
            if (other == null)
                return 1;
            return string.Compare(FullName, other.FullName, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return FullName;
        }
    }
}
