using System.Collections.Generic;
using net.obteren.datasource;
using net.obteren.tags;

namespace ObterenInterfaces.net.obteren.datasource
{
    /// <summary>
    /// A data source node as a designer reads it: the metadata of a tag's select and the values
    /// its forEach, query and set tags give.
    /// </summary>
    public interface IDataSourceMetaData
    {
        /// <summary>The elements a tag's select gives (for a chart, its index-th graph).</summary>
        IList<MetaDataElement> GetMetaData(BaseTag tag, int index, IList<DataSourceNode> stack);

        /// <summary>The rows of a forEach tag (a DataTable where the source has result sets).</summary>
        object GetForEach(ForEachTag tag, IList<DataSourceNode> stack);

        /// <summary>The result of a query or if tag (the first row where the source has result sets).</summary>
        object GetQuery(BaseTag tag, IList<DataSourceNode> stack);

        /// <summary>The value a set tag gives, as text.</summary>
        string GetSet(SetTag tag, IList<DataSourceNode> stack, java.util.Locale locale);

        /// <summary>The select as the data source runs it.</summary>
        string AdjustSelect(string select, IList<DataSourceNode> stack);

        /// <summary>The query limited to its first num rows, where the source can.</summary>
        string TopNSelect(string query, int num);
    }
}
