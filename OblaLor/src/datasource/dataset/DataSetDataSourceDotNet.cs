/*
 * Adapts the dataset data source to the .NET metadata interfaces by overriding factory methods.
 * The source builds a nested .NET node for each result row and a .NET query helper. Each node
 * builds a .NET iterator for ForEach tags. The node's metadata, ForEach, query, set and select
 * calls go to AbstractDataSourceMetaDataHelper with the node itself passed in, so that helper
 * reaches the data through the node.
 */
using System.Collections.Generic;
using System.Linq;
using java.util;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.dataset;
using net.obteren.datasource.json;
using net.obteren.env;
using net.obteren.tags;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.datasource.abstract_datasource;
using ikvm.extensions;
using net.obteren.util;

namespace OblaLor.net.obteren.datasource.dataset
{
    /// <summary>
    /// Only the two factory overrides change what the inherited base builds; RootNode exposes the
    /// root node through the metadata interface.
    /// </summary>
    public class DataSetDataSourceDotNet : DataSetDataSource, IDataSourceProviderMetaData
    {
        /// <summary>
        /// Node type for this source; both constructors pass the same source object as both base
        /// arguments.
        /// </summary>
        public class DataSetDataSouceNodeDotNet
            : DataSetDataSourceNode, IAbstractDataSourceMetaData
        {
            /// <summary>
            /// Adds no behaviour of its own; it exists so that makeDataSourceIterator can return a
            /// .NET-specific iterator type, and its constructor passes every argument straight
            /// through.
            /// </summary>
            public class DataSetDataSouceIteratorDotNet
                : DataSetDataSourceIterator
            {
                /// <summary>
                /// Constructor.
                /// </summary>
                /// <param name="parentNode"> the parent (queried) node. </param>
                /// <param name="fet"> the ForEachTag we iterate over. </param>
                public DataSetDataSouceIteratorDotNet(DataSetDataSourceNode parentNode, ForEachTag fet, DataSourceNode[] stack, IDataSourceResultSet resultSet) :
                    base(parentNode, fet, stack, resultSet)
                {
                }
            }

            /// <summary>
            /// Node with no result row attached.
            /// </summary>
            public DataSetDataSouceNodeDotNet(DataSetDataSourceDotNet dsp) : base(dsp, dsp)
            {
            }

            /// <summary>
            /// Binds the node to one result row; the inherited resultRow field is set only after
            /// the base constructor has run.
            /// </summary>
            public DataSetDataSouceNodeDotNet(DataSetDataSourceDotNet dsp, IDataSourceResultRow row) : base(dsp, dsp)
            {
                resultRow = row;
            }

            /// <summary>
            /// Override so that iterating a ForEach tag over this node yields the .NET iterator,
            /// with this node as its parent.
            /// </summary>
            protected override DataSourceIterator makeDataSourceIterator(ForEachTag fet, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new DataSetDataSouceIteratorDotNet(this, fet, stack, data);
            }

            /// <summary>
            /// Each metadata method below forwards to the shared helper and passes this node first,
            /// so the helper works on this node's source and row.
            /// </summary>
            public IList<MetaDataElement> GetMetaData(BaseTag tag, int index, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
            }

            public object GetForEach(ForEachTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
            }

            public object GetQuery(BaseTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
            }

            public string GetSet(SetTag tag, IList<DataSourceNode> stack, java.util.Locale locale)
            {
                return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
            }

            public string AdjustSelect(string select, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
            }

            /// <summary>
            /// Returns the query text unchanged and ignores num, so no row limit is added to the
            /// query.
            /// </summary>
            public string TopNSelect(string query, int num)
            {
                return query;
            }

            public IList<MetaDataElement> GetMetaDataHelper(string select, string varName,
                IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaDataHelper(this, select, varName, stack, tagType, tagXmlType);
            }

            /// <summary>
            ///     Helper function to set DataSourceException properties. Note that this is only a
            ///     wraped call right now.  Do we need to save the state of the tag anywhere for
            ///     debug purposes?
            /// </summary>
            /// <param name="dse"> DataSourceException to consume </param>
            /// <param name="tag"> tag to get info from </param>
            /// <param name="stack"> tag information </param>
            public void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
            {
                // Forwards to the inherited abstractDataSource, which fills the exception's
                // properties from the tag and the node stack.
                abstractDataSource.SetDseProps(dse, tag, stack);
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="name"> See <see cref="#getName()"/>. </param>
        /// <param name="select"> See <see cref="DataSetQueryHelperDotNet.DataSetQueryHelperDotNet.Select"/>. </param>
        /// <param name="dsp">  </param>
        public DataSetDataSourceDotNet(string name, string select, DataSourceProvider dsp) : base(name, select, dsp)
        {
        }

        /// <summary>
        /// Called with a result row; returns the .NET node bound to that row, so iterators built
        /// from it are .NET iterators as well.
        /// </summary>
        protected override DataSetDataSourceNode makeDataSourceNode(IDataSourceResultRow row)
        {
            return new DataSetDataSouceNodeDotNet(this, row);
        }

        /// <summary>
        /// Gives the base class the .NET query helper for the given select and name.
        /// </summary>
        protected override DataSetQueryHelper makeQueryHelper(AbstractDataSource dsp, string select, string name)
        {
            return new DataSetQueryHelperDotNet(dsp, select, name);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the root node does not implement
        /// IDataSourceMetaData.
        /// </summary>
        public IDataSourceMetaData RootNode => (IDataSourceMetaData)getRootNode();
        public Dictionary<string, string> Properties { get; }
    }
}
