using System;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A stored procedure and its parameters.
    /// </summary>
    public class WrStoredProcedure : IComparable
    {
        public WrStoredProcedure(string schema, string name, string description, bool isSystem, WrProcParam[] parameters)
        {
            Schema = schema;
            Name = name;
            Description = description;
            IsSystem = isSystem;
            Parameters = parameters;
        }

        /// <summary>
        /// A copy of a procedure with other parameters.
        /// </summary>
        public WrStoredProcedure(WrStoredProcedure proc, WrProcParam[] parameters)
            : this(proc.Schema, proc.Name, proc.Description, proc.IsSystem, parameters)
        {
        }

        public string Schema { get; }

        public string Name { get; }

        public string Description { get; }

        public bool IsSystem { get; }

        /// <summary>
        /// The parameters (null if not read).
        /// </summary>
        public WrProcParam[] Parameters { get; }

        /// <summary>
        /// "schema.name", or the name if there is no schema.
        /// </summary>
        public string FullName => string.IsNullOrEmpty(Schema) ? Name : Schema + "." + Name;

        /// <summary>
        /// Orders by full name, ignoring case.
        /// </summary>
        public int CompareTo(object obj)
        {
            WrStoredProcedure other = obj as WrStoredProcedure;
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
