/*
 * Adapts a provider's data reader to IDataReader by passing every call straight through to the
 * wrapped reader, so it can be used wherever a plain reader is expected. The only added behavior
 * is the abstract GetTimestamp, which each vendor subclass implements to turn its own timestamp
 * column into a tick count. The wrapped reader is the sole state, and the wrapper keeps no row
 * position or cache of its own, so Read, NextResult, Close and Dispose act directly on the
 * provider's reader.
 */
using System;
using System.Data;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A data reader of a vendor: wraps the provider's reader and reads its timestamps as ticks.
    /// </summary>
    public abstract class WrDataReader : IDataReader
    {
        /// <summary>
        /// The provider's reader.
        /// </summary>
        protected readonly IDataReader reader;

        /// <summary>
        /// The reader is stored without a null check, so a null reader makes every member throw on
        /// first use.
        /// </summary>
        protected WrDataReader(IDataReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// Reads all the rows of a reader into a table.
        /// </summary>
        public static void LoadTable(IDataReader reader, DataTable table)
        {
            // Copies the rows of the reader's current result set into the table through
            // DataTable.Load; those rows are consumed, so the caller cannot read them again from
            // the same reader.
            table.Load(reader);
        }

        /// <summary>
        /// Returns a timestamp (date/time or row version) column as a number of 100 ns ticks.
        /// </summary>
        public abstract long GetTimestamp(int ordinal);

        /// <summary>
        /// Both indexers and all typed getters read from the row that the last successful Read
        /// moved to; before Read returns true there is no current row.
        /// </summary>
        public object this[int i] => reader[i];

        public object this[string name] => reader[name];

        public int Depth => reader.Depth;

        public bool IsClosed => reader.IsClosed;

        public int RecordsAffected => reader.RecordsAffected;

        public int FieldCount => reader.FieldCount;

        public void Close()
        {
            reader.Close();
        }

        /// <summary>
        /// Disposing the wrapper disposes the provider's reader, so the wrapper acts as the
        /// reader's owner and the reader must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
            reader.Dispose();
        }

        public DataTable GetSchemaTable()
        {
            return reader.GetSchemaTable();
        }

        public bool NextResult()
        {
            return reader.NextResult();
        }

        public bool Read()
        {
            return reader.Read();
        }

        public bool GetBoolean(int i)
        {
            return reader.GetBoolean(i);
        }

        public byte GetByte(int i)
        {
            return reader.GetByte(i);
        }

        /// <summary>
        /// Returns the count the provider reports; fieldOffset is where copying starts in the
        /// column's data, and bufferoffset and length bound the write into buffer.
        /// </summary>
        public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public char GetChar(int i)
        {
            return reader.GetChar(i);
        }

        public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return reader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public IDataReader GetData(int i)
        {
            return reader.GetData(i);
        }

        public string GetDataTypeName(int i)
        {
            return reader.GetDataTypeName(i);
        }

        public DateTime GetDateTime(int i)
        {
            return reader.GetDateTime(i);
        }

        public decimal GetDecimal(int i)
        {
            return reader.GetDecimal(i);
        }

        public double GetDouble(int i)
        {
            return reader.GetDouble(i);
        }

        public Type GetFieldType(int i)
        {
            return reader.GetFieldType(i);
        }

        public float GetFloat(int i)
        {
            return reader.GetFloat(i);
        }

        public Guid GetGuid(int i)
        {
            return reader.GetGuid(i);
        }

        public short GetInt16(int i)
        {
            return reader.GetInt16(i);
        }

        public int GetInt32(int i)
        {
            return reader.GetInt32(i);
        }

        public long GetInt64(int i)
        {
            return reader.GetInt64(i);
        }

        public string GetName(int i)
        {
            return reader.GetName(i);
        }

        public int GetOrdinal(string name)
        {
            return reader.GetOrdinal(name);
        }

        public string GetString(int i)
        {
            return reader.GetString(i);
        }

        public object GetValue(int i)
        {
            return reader.GetValue(i);
        }

        public int GetValues(object[] values)
        {
            return reader.GetValues(values);
        }

        public bool IsDBNull(int i)
        {
            return reader.IsDBNull(i);
        }
    }
}
