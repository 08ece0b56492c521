using System;
using System.Collections.Generic;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.tags;

namespace OblaLor.net.obteren.datasource.abstract_datasource
{
    /// <summary>
    /// A result set of a .NET data source: its rows as a DataTable and its columns.
    /// </summary>
    public interface IDataSourceDotNetResultSet : IDataSourceResultSet
    {
        /// <summary>The rows from begin, every step-th, up to end, as a DataTable.</summary>
        object GetDataTable(BaseTag tag, IList<DataSourceNode> stack, int begin = 0, int step = 1, int end = 1);

        int GetNumColumns();

        string[] GetColumnNames();

        /// <summary>The type of a column's values.</summary>
        Type GetColumnType(string fieldName);
    }
}
