/*
 * Steps the dataset iterator forward: the count rises by one and the index by the step. Then each
 * of the step slots in the node buffer gets a node for the next result row, or null once the item
 * nodes run out or the row is null, and the first slot is returned.
 */
using net.obteren.datasource.abstract_datasource;

namespace net.obteren.datasource.dataset {
	public partial class DataSetDataSource : net.obteren.datasource.abstract_datasource.AbstractDataSource {
		public partial class DataSetDataSourceNode : AbstractDataSourceNode {
			public partial class DataSetDataSourceIterator : AbstractDataSourceIterator {

				public override object next() {
					setCount(getCount() + 1);
					setIndex(getIndex() + getStep());
					for (var i = 0; i < getStep(); i++) {
						IDataSourceResultRow dr = (IDataSourceResultRow)this.fullResultsIterator.next();
						if (this.getItNodes().hasNext() && dr != null)
							this.getNodes()[i] = this.outerNode.outerSource.makeDataSourceNode(dr);
						else
							this.getNodes()[i] = null;
					}
					return this.getNodes()[0];
				}
			}
		}
	}
}
