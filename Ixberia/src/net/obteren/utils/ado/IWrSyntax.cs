namespace net.obteren.utils.ado
{
    /// <summary>
    /// The SQL dialect of a vendor.
    /// </summary>
    public interface IWrSyntax
    {
        /// <summary>
        /// Converts a select in the form the callers build (ex: "select a from b top 10") to the vendor's dialect.
        /// </summary>
        string ConvertSelect(string select);

        /// <summary>
        /// A table name the vendor accepts in a select (quoted where needed).
        /// </summary>
        string SafeTableName(string tableName);

        /// <summary>
        /// A column name the vendor accepts in a select (quoted where needed).
        /// </summary>
        string SafeColumnName(string columnName);

        /// <summary>
        /// A "table.column" name the vendor accepts in a select.
        /// </summary>
        string SafeTableColumnName(string tableName, string columnName);
    }
}
