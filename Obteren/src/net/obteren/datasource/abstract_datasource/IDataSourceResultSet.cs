namespace net.obteren.datasource.abstract_datasource
{
	using DataSourceException = net.obteren.env.DataSourceException;
	using Iterator = java.util.Iterator;

	/// <summary>
	/// The result of a data source query. getFirst can throw DataSourceException, so callers that
	/// only need one row should still be ready for a data error.
	/// </summary>
	public interface IDataSourceResultSet
	{
		/// <exception cref="DataSourceException"> </exception>
		IDataSourceResultRow getFirst();

		/// <summary>
		/// The iterator is untyped (java.util.Iterator), so callers cast each element themselves.
		/// </summary>
		Iterator getRowIterator();

		void close();

		/// <summary>
		/// Return the query that was used to generate the DataResultSet. This could be 
		/// null if it doesn't make sense (eg building it via a DataResultRow.
		/// </summary>
		string getResultSetQuery();

		/// <summary>
		/// Lets callers skip row processing for a query that returned nothing without first
		/// fetching a row.
		/// </summary>
		bool isEmpty();
	}

}
