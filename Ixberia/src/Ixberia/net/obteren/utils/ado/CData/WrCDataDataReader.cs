/*
 * Wraps an IDataReader; GetTimestamp reads the requested ordinal through the inner reader's
 * GetInt64 and returns that long.
 */
using System.Data;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.ado.CData
{
    class WrCDataDataReader : WrDataReader
    {
        public WrCDataDataReader(IDataReader data) : base(data)
        {
        }

        public override long GetTimestamp(int ordinal)
        {
            Trap.trap();
            return reader.GetInt64(ordinal);
        }
    }
}
