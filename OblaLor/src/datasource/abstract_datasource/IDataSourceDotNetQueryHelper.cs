using net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.abstract_datasource
{
    /// <summary>
    /// The query helper of a .NET data source.
    /// </summary>
    public interface IDataSourceDotNetQueryHelper : IDataSourceQueryHelper
    {
        /// <summary>True if the text is a query (a select) of this data source.</summary>
        bool IsSelect(string select);
    }
}
