/*
 * Iterates literal result rows, raising the count by one and the index by the step on each call.
 */
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.datasource.literal {
	public class LiteralDataSourceIterator : AbstractDataSourceIterator
    {
		public LiteralDataSourceIterator(LiteralDataSource literalDataSource, ForEachTag t, DataSourceNode[] stack, IDataSourceResultSet resultSet) 
            : base(literalDataSource, t, stack, resultSet) {}

		public override object next() {
			setCount(getCount() + 1);
			setIndex(getIndex() + getStep());
			for (var i = 0; i < getStep(); i++)
            {
				// Each of the step slots gets a node when item nodes remain and the row is
				// non-null, otherwise null; the first slot is returned.
				IDataSourceResultRow dr = (IDataSourceResultRow)fullResultsIterator.next();
				if (getItNodes().hasNext() && dr != null)
                {
					// Nodes are built directly from the owning data source, cast to its literal
					// type.
					getNodes()[i] = new LiteralDataSourceNode((LiteralDataSource)this.abstractDataSource, dr);
				} else {
					getNodes()[i] = null;
				}
			}
			return getNodes()[0];
		}
	}
}
