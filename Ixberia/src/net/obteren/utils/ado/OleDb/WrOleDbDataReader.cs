using System;
using System.Data;

namespace net.obteren.utils.ado.OleDb
{
	/// <summary>
	/// Covers SqlDataReader so we can use in our own specific code.
	/// </summary>
	public class WrOleDbDataReader : WrDataReader
	{
	    /// <summary>
        /// Constructor - just set the reader to use ....
        /// </summary>
        public WrOleDbDataReader(IDataReader data): base(data)
        {
        }

		/// <summary>
		/// Gets the 8 byte timestamp value of the specified field.  A TimeStamp is
		/// not really a time or date value.  It is a 100nsec value from some
		/// arbitrary point in the past, useful only for comparison.
		/// </summary>
		public override long GetTimestamp(int ordinal)	
		{
			// Providers that surface the column as DateTime return its Ticks. All others read 8
			// raw bytes.
			if (reader.GetFieldType(ordinal) == typeof(DateTime)) return reader.GetDateTime(ordinal).Ticks;
			byte[] tsarray = new byte[8];
			reader.GetBytes(ordinal, 0, tsarray, 0, 8);
			Int64 tvalue = 0;
			for (int i=0; i<8; i++)
			{
				// The bytes are folded big-endian, so 00..00 01 00 becomes 256.
				tvalue = tvalue << 8;
				tvalue |= tsarray[i];
			}
			return tvalue;
		}
	}
}
