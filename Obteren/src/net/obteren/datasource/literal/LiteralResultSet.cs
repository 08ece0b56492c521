/*
 * Wraps a list of values as a result set, building one LiteralResultRow per value in the
 * constructor, so later calls only read the stored rows. A null list gives an empty set, close
 * does nothing and the query text is empty.
 */
using net.obteren.datasource.abstract_datasource;

namespace net.obteren.datasource.literal
{
	/// <summary>
	/// The values of a literal data source as a result set: one LiteralResultRow per value.
	/// </summary>
	public class LiteralResultSet : java.lang.Object, IDataSourceResultSet
	{
		private readonly java.util.ArrayList rows;

		public LiteralResultSet(java.util.ArrayList values)
		{
			rows = new java.util.ArrayList();
			if (values != null)
			{
				java.util.Iterator it = values.iterator();
				while (it.hasNext())
					rows.add(new LiteralResultRow(it.next()));
			}
		}

		public virtual IDataSourceResultRow getFirst()
		{
			// With no rows this gives null rather than throwing.
			return rows.isEmpty() ? null : (IDataSourceResultRow)rows.get(0);
		}

		public virtual java.util.Iterator getRowIterator()
		{
			return rows.iterator();
		}

		public virtual void close()
		{
		}

		public virtual string getResultSetQuery()
		{
			return "";
		}

		public virtual bool isEmpty()
		{
			return rows.isEmpty();
		}
	}
}
