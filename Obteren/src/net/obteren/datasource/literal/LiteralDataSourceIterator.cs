/*
 * Steps through a literal data source's result rows for a for-each tag, wrapping each row in a
 * LiteralDataSourceNode; the count, index and node buffer come from the base iterator.
 */
using System.Runtime.CompilerServices;

namespace net.obteren.datasource.literal
{
	[System.Serializable]
	public class LiteralDataSourceIterator : net.obteren.datasource.abstract_datasource.AbstractDataSourceIterator
	{
		/// <exception cref="net.obteren.env.DataSourceException"></exception>
		public LiteralDataSourceIterator(net.obteren.datasource.literal.LiteralDataSource literalDataSource, net.obteren.tags.ForEachTag t, net.obteren.datasource.DataSourceNode[] stack, net.obteren.datasource.abstract_datasource.IDataSourceResultSet resultSet) : base(literalDataSource, t, stack, resultSet)
		{
		}

		/// <summary>
		/// Each call fills getStep() node slots with one row each and returns the first slot; with
		/// a step of 2, the index moves by 2 and slots 0 and 1 take the next two rows.
		/// </summary>
		public override object next()
		{
			this.setCount(this.getCount() + 1);
			this.setIndex(this.getIndex() + this.getStep());
			for (int i = 0; i < this.getStep(); i++)
			{
				net.obteren.datasource.abstract_datasource.IDataSourceResultRow nextData = (net.obteren.datasource.abstract_datasource.IDataSourceResultRow)this.fullResultsIterator.next();
				// A slot is set to null when the node iterator has no more items or the row is
				// null.
				if ((!this.getItNodes().hasNext()) || (nextData == null))
				{
					this.getNodes()[i] = null;
				}
				else
				{
					this.getNodes()[i] = new net.obteren.datasource.literal.LiteralDataSourceNode((net.obteren.datasource.literal.LiteralDataSource)this.abstractDataSource, nextData);
				}
			}
			return this.getNodes()[0];
		}

		protected LiteralDataSourceIterator(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) : base(a, b)
		{
		}
	}
}
