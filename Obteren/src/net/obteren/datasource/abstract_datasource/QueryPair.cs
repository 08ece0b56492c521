using java.lang;
using net.obteren.datasource.abstract_datasource;
using net.obteren.tags;
using net.obteren.util;
using java.util;

namespace net.obteren.datasource.abstract_datasource {
	/// <summary>
	/// Links a query result row to the tag that started the query; both fields are public and may
	/// be reassigned.
	/// </summary>
	public class QueryPair {
		public IDataSourceResultRow queryRow;
		public BaseTag tag;
		
		/// <summary>
		/// The result of a query <br/>
		/// Contains the row full of data associated with the query result <br/>
		/// Contains the tag that the row is associated with (the tag that started the query)
		/// </summary>
		/// <param name="t">[in] Tag associated witht he query results in r</param>
		/// <param name="r">[in] The query results</param>
		public QueryPair(BaseTag t, IDataSourceResultRow r) {
			tag = t;
			queryRow = r;
		}
	}
}
