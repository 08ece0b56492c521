/*
 * Presents an in-memory DataTableReader through the DbDataReader base class, so code written
 * against the common ADO.NET reader API can consume table data. The constructor stores one reader,
 * and every later call delegates to it. Cursor position, the current table and the closed state
 * therefore live only in that reader. Callers follow the usual reader order: Read before getters,
 * NextResult to move between tables, and Close at the end.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;


namespace Ixberia.net.obteren.utils.ado.SPList.custom
{
    /// <summary>
    /// Thin DbDataReader over a DataTableReader: every member forwards to the wrapped reader and
    /// nothing is converted.
    /// </summary>
    public class SPListDataReader : System.Data.Common.DbDataReader
    {
        /// <summary>
        /// Unused; Depth reports the wrapped reader's value instead.
        /// </summary>
        private int depth = 0;
        /// <summary>
        /// The only state the wrapper relies on; it is assigned solely in the constructor and never
        /// replaced.
        /// </summary>
        private DataTableReader reader;

        /// <summary>
        /// reader must be non-null; no member checks it and each would throw
        /// NullReferenceException.
        /// </summary>
        internal SPListDataReader(DataTableReader reader)
        {
            // The reference is stored, not copied, so the caller and this wrapper share one
            // cursor; a Read through either advances both.
            this.reader = reader;
        }

        /// <summary>
        /// Closing here closes the wrapped DataTableReader; there is no separate Dispose logic.
        /// </summary>
        public override void Close()
        {
            reader.Close();
        }

        public override int Depth
        {
            get { return reader.Depth; }
        }

        public override DataTable GetSchemaTable()
        {
            return reader.GetSchemaTable();
        }

        public override bool IsClosed
        {
            get { return reader.IsClosed; }
        }

        /// <summary>
        /// Moves the wrapped reader to its next DataTable, and returns false once no table remains.
        /// </summary>
        public override bool NextResult()
        {
            return reader.NextResult();
        }

        /// <summary>
        /// A row becomes readable only after this returns true; the wrapper adds no position checks
        /// of its own, so getter errors come from the wrapped reader.
        /// </summary>
        public override bool Read()
        {
            return reader.Read();
        }

        public override int RecordsAffected
        {
            get { return reader.RecordsAffected; }
        }

        public override int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public override bool GetBoolean(int i)
        {
            return reader.GetBoolean(i);
        }

        public override byte GetByte(int i)
        {
            return reader.GetByte(i);
        }

        /// <summary>
        /// Offsets and length pass through unchanged, so range checking is left to the wrapped
        /// reader.
        /// </summary>
        public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
        {
            return reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
        }

        public override char GetChar(int i)
        {
            return reader.GetChar(i);
        }

        public override long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
        {
            return reader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
        }

        public override string GetDataTypeName(int i)
        {
            return reader.GetDataTypeName(i);
        }

        public override DateTime GetDateTime(int i)
        {
            return reader.GetDateTime(i);
        }

        public override decimal GetDecimal(int i)
        {
            return reader.GetDecimal(i);
        }

        public override double GetDouble(int i)
        {
            return reader.GetDouble(i);
        }

        public override Type GetFieldType(int i)
        {
            return reader.GetFieldType(i);
        }

        public override float GetFloat(int i)
        {
            return reader.GetFloat(i);
        }

        public override Guid GetGuid(int i)
        {
            return reader.GetGuid(i);
        }

        public override short GetInt16(int i)
        {
            return reader.GetInt16(i);
        }

        public override int GetInt32(int i)
        {
            return reader.GetInt32(i);
        }

        public override long GetInt64(int i)
        {
            return reader.GetInt64(i);
        }

        public override string GetName(int i)
        {
            return reader.GetName(i);
        }

        public override int GetOrdinal(string name)
        {
            return reader.GetOrdinal(name);
        }

        public override string GetString(int i)
        {
            return reader.GetString(i);
        }

        /// <summary>
        /// A null field comes back as DBNull.Value rather than null.
        /// </summary>
        public override object GetValue(int i)
        {
            return reader.GetValue(i);
        }

        /// <summary>
        /// Follows the IDataRecord contract: fills at most the smaller of values.Length and
        /// FieldCount, and returns how many were copied.
        /// </summary>
        public override int GetValues(object[] values)
        {
            return reader.GetValues(values);
        }

        /// <summary>
        /// Call this before a typed getter, because typed getters on a DBNull field throw instead
        /// of returning a default.
        /// </summary>
        public override bool IsDBNull(int i)
        {
            return reader.IsDBNull(i);
        }

        public override object this[string name]
        {
            get { return reader[name]; }
        }

        public override object this[int i]
        {
            get { return reader[i]; }
        }

        /// <summary>
        /// The enumerator walks the same shared cursor, so enumerating consumes rows that Read
        /// would otherwise return.
        /// </summary>
        public override System.Collections.IEnumerator GetEnumerator()
        {
            return reader.GetEnumerator();
        }

        /// <summary>
        /// Reports only on the table the wrapped reader is currently positioned on.
        /// </summary>
        public override bool HasRows
        {
            get { return reader.HasRows; }
        }
    }
}
