using System.Data;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.PostgreSql
{
    /// <summary>
    /// Represents a vendor-specific data reader that can be used to convert the vendor-specific types, such as date,
    /// to java types.
    /// </summary>
    public class WrPostgreSqlDataReader : WrDataReader
    {
        public WrPostgreSqlDataReader(IDataReader data) : base(data) { }

        /// <summary>
        /// This returns DateTime.Ticks, which count 100 ns intervals from 0001-01-01, and not a
        /// Unix epoch value.
        /// </summary>
        public override long GetTimestamp(int ordinal)
        {
            return reader.GetDateTime(ordinal).Ticks;
        }
    }
}
