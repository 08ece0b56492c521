using System;
using System.Data;


namespace net.obteren.utils.ado.SPList
{
    /// <summary>
    /// A custom data reader that hides some database specific functionality.
    /// </summary>
    public class WrSPListDataReader : WrDataReader
    {
        public WrSPListDataReader(IDataReader data)
            : base(data)
        {
        }

        /// <summary>
        /// Overidden by SQL Server for now (use System.Int64 to implement it) - others can (based on what I know) ignore it. But deriving
        /// it from WrDataReader allows us to play with it.
        /// </summary>
        /// <param name="ordinal">The ordinal.</param>
        /// <returns>The timestamp as a long.</returns>
        public override long GetTimestamp(int ordinal)
        {
            // Timestamps are read as DateTime columns and returned as their tick count, so the
            // column must hold a date value.
            return reader.GetDateTime(ordinal).Ticks;
        }
    }
}
