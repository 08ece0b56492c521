using net.obteren.datasource.abstract_datasource;
using net.obteren.env;

namespace net.obteren.datasource.literal
{
	/// <summary>
	/// Query helper of a literal data source (values handed to a sub-report or loop). A literal
	/// cannot be queried: queries, variable substitution and query checks go to the helper of
	/// the data source the literal came from (the relay), when there is one.
	/// </summary>
	public class LiteralQueryHelper : java.lang.Object, IDataSourceQueryHelper
	{
		private readonly IDataSourceQueryHelper relay;

		public LiteralQueryHelper(IDataSourceQueryHelper relay)
		{
			this.relay = relay;
		}

		public LiteralQueryHelper()
		{
		}

		/// <summary>The rows of the result set, in order.</summary>
		public virtual java.util.Iterator selectNodes(IDataSourceResultSet resultSet)
		{
			return resultSet.getRowIterator();
		}

		public virtual string valueToString(object value)
		{
			if (relay != null)
				return relay.valueToString(value);
			return value == null ? null : value.ToString();
		}

		/// <exception cref="DataSourceException">there is no data source to run the query</exception>
		public virtual IDataSourceResultSet getQueryResults(string query, string tagType)
		{
			if (relay == null)
				throw new DataSourceException("A literal value cannot run the query " + query, DataSourceException.INVALID_SELECT);
			return relay.getQueryResults(query, tagType);
		}

		/// <exception cref="DataSourceException">there is no data source to substitute in</exception>
		public virtual string substituteVariables(string[] queryParts, object[] toInsert, string query, java.util.List parameters)
		{
			if (relay == null)
				throw new DataSourceException("A literal value cannot substitute variables in " + query, DataSourceException.ILLEGAL_VAR);
			return relay.substituteVariables(queryParts, toInsert, query, parameters);
		}

		public virtual bool isValidSet(object value)
		{
			return value is IDataSourceResultSet;
		}

		public virtual string getValueFromKey(object key)
		{
			return key == null ? null : key.ToString();
		}

		public virtual bool isValidQuery(string query)
		{
			return relay != null && relay.isValidQuery(query);
		}

		public virtual string fixQuery(string query, IDataSourceResultRow row)
		{
			return relay == null ? query : relay.fixQuery(query, row);
		}

		public virtual object resultSetToString(string query)
		{
			return relay == null ? query : relay.resultSetToString(query);
		}
	}
}
