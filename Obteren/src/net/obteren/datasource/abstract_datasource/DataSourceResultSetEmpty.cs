using System;
using net.obteren.env;
using net.obteren.datasource.abstract_datasource;

namespace net.obteren.datasource.abstract_datasource
{
	/// <summary>
	/// This is a empty result set.
	/// </summary>
public class DataSourceResultSetEmpty : IDataSourceResultSet {
		/// <summary>
		/// Always null
		/// </summary>
		public virtual IDataSourceResultRow getFirst()  {
			// Callers such as nodeExists treat a null first row as "no data".
			return null;
		}
				
		/// <exception cref="java.lang.UnsupportedOperationException"></exception>
		public virtual java.util.Iterator getRowIterator() 
        {
			// Iterating an empty set is not supported; callers must check isEmpty or getFirst
			// before asking for an iterator.
			throw new java.lang.UnsupportedOperationException(
					"There's no get iterator in an empty result set");
		}
				
		/// <exception cref="java.lang.UnsupportedOperationException"></exception>
		public virtual String getResultSetQuery()  {
			throw new java.lang.UnsupportedOperationException(
					"There's no set query in an empty result set");
		}

		/// <summary>
		/// Always true, which is the only way callers can tell this set apart from a real one.
		/// </summary>
		public virtual bool isEmpty() {
			return true;
		}

		/// <summary>
		/// Close, free and cleanup any resources.
		/// </summary>
		public virtual void close()  {
		}		
	}
}
