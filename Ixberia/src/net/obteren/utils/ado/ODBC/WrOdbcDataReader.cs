using System;
using System.Data;

namespace net.obteren.utils.ado.ODBC
{
  /// <summary>
  /// A data reader.
  /// </summary>
  public class WrOdbcDataReader : WrDataReader
  {
    /// <summary>
    /// Wrap the passed in data reader.
    /// </summary>
    public WrOdbcDataReader(IDataReader data)
      : base(data)
    {
    }

    /// <summary>
    /// Returns timestamp value at the given ordinal
    /// </summary>
    public override long GetTimestamp(int ordinal)
    {
      // Date columns return their ticks. Other columns are read as 8 raw bytes in big-endian
      // order, for example 00..00 01 00 gives 256.
      if (reader.GetFieldType(ordinal) == typeof(DateTime))
        return reader.GetDateTime(ordinal).Ticks;
      byte[] buf = new byte[8];
      reader.GetBytes(ordinal, 0, buf, 0, 8);
      long val = 0;
      for (int i = 0; i < 8; i++)
      {
        val <<= 8;
        val |= buf[i];
      }
      return val;
    }
  }
}
