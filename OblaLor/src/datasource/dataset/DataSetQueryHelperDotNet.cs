/*
 * Query helper that wraps query results in DataSetResultSetDotNet and answers IsSelect by asking
 * the query helper of the wrapped data source dsp.
 */
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.dataset;
using net.obteren.datasource.json;
using net.obteren.env;
using OblaLor.net.obteren.datasource.abstract_datasource;

namespace OblaLor.net.obteren.datasource.dataset
{
    internal class DataSetQueryHelperDotNet : DataSetQueryHelper, IDataSourceDotNetQueryHelper
    {
        public DataSetQueryHelperDotNet(AbstractDataSource dspwrap, string select, string name) : base(dspwrap, select, name)
        {
        }

        protected override DataSetResultSet makeDataSetResultSet(string query, string tagType)
        {
            // The results come from dsp's own query helper and are cast to the .NET result set
            // interface; that cast throws if they do not implement it.
            return new DataSetResultSetDotNet(query, (IDataSourceDotNetResultSet)dsp.getQueryHelper().getQueryResults(query, tagType));
        }

        /// <summary>
        /// Re-read on each access and cast; it throws if dsp's helper is not a .NET query helper.
        /// </summary>
        private IDataSourceDotNetQueryHelper QH => (IDataSourceDotNetQueryHelper)dsp.getQueryHelper();

        public bool IsSelect(string select)
        {
            return QH.IsSelect(select);
        }
    }
}
