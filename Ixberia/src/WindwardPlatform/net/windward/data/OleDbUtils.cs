using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace WindwardPlatform.net.windward.data
{
    /// <summary>
    /// The OLE DB schema rowsets of an open OleDbConnection.
    /// </summary>
    public static class OleDbUtils
    {
        /// <summary>
        /// The catalogs (databases) of the connection.
        /// </summary>
        public static DataTable GetCatalogs(DbConnection conn)
        {
            return ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Catalogs, null);
        }

        /// <summary>
        /// The tables of one type, ex: "TABLE", "VIEW", "SYSTEM TABLE".
        /// </summary>
        public static DataTable GetTables(DbConnection conn, string tableType)
        {
            return ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, tableType });
        }

        /// <summary>
        /// The columns of one table.
        /// </summary>
        public static DataTable GetColumns(DbConnection conn, string tableName)
        {
            return ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
        }

        public static DataTable GetProcedures(DbConnection conn)
        {
            return ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Procedures, null);
        }

        /// <summary>
        /// The parameters of one stored procedure.
        /// </summary>
        public static DataTable GetProcParameters(DbConnection conn, string procName)
        {
            return ((OleDbConnection)conn).GetOleDbSchemaTable(OleDbSchemaGuid.Procedure_Parameters, new object[] { null, null, procName, null });
        }
    }
}
