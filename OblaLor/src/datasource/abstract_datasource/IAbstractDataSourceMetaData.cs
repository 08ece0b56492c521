using System.Collections.Generic;
using net.obteren.datasource;
using net.obteren.env;
using net.obteren.tags;
using ObterenInterfaces.net.obteren.datasource;

namespace OblaLor.net.obteren.datasource.abstract_datasource
{
    /// <summary>
    /// The designer metadata of a node of an AbstractDataSource: what AbstractDataSourceMetaDataHelper
    /// needs of the node beyond IDataSourceMetaData.
    /// </summary>
    public interface IAbstractDataSourceMetaData : IDataSourceMetaData
    {
        /// <summary>The elements of one select, under a root element named varName.</summary>
        IList<MetaDataElement> GetMetaDataHelper(string select, string varName, IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType);

        /// <summary>Adds the tag, parameters and loops to an exception about to be thrown.</summary>
        void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack);
    }
}
