using System.Data;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A parameter of a stored procedure.
    /// </summary>
    public class WrProcParam
    {
        /// <param name="name">The name (null for an unnamed parameter).</param>
        /// <param name="dbType">The type.</param>
        /// <param name="size">The size (0 if not given).</param>
        /// <param name="nullable">True if it may be null.</param>
        /// <param name="direction">In, out, in/out or return value.</param>
        public WrProcParam(string name, DbType dbType, int size, bool nullable, ParameterDirection direction)
        {
            Name = name;
            DbType = dbType;
            Size = size;
            Nullable = nullable;
            Direction = direction;
        }

        public string Name { get; }

        public DbType DbType { get; }

        public int Size { get; }

        public bool Nullable { get; }

        public ParameterDirection Direction { get; }

        public override string ToString()
        {
            return Name;
        }
    }
}
