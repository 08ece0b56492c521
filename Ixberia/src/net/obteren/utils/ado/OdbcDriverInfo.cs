using System;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// An ODBC driver or OLE DB provider installed on this computer.
    /// </summary>
    public class OdbcDriverInfo : IComparable
    {
        /// <param name="name">The name used in connection strings.</param>
        /// <param name="description">The name to show.</param>
        public OdbcDriverInfo(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; }

        public string Description { get; }

        /// <summary>
        /// Orders by description, ignoring case.
        /// </summary>
        public int CompareTo(object obj)
        {
            OdbcDriverInfo other = obj as OdbcDriverInfo;
            if (other == null)
                return 1;
            return string.Compare(Description, other.Description, StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
