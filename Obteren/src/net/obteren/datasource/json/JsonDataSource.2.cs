/*
 * Steps a JSON iterator forward by one step, filling the node buffer with one data node per result
 * row and returning the first slot; removal is refused.
 */
using ikvm.runtime;
using net.obteren.datasource.abstract_datasource;
using net.obteren.tags;

namespace net.obteren.datasource.json
{
	public partial class JsonDataSource : AbstractDataSource
    {
		public partial class JsonDataNode : AbstractDataSourceNode
        {
			/// <summary>To provide objects as token values for XPath list processing</summary>
			public partial class JsonDataIterator : AbstractDataSourceIterator
            {
				public override object next()
                {
					setCount(getCount() + 1);
					setIndex(getIndex() + getStep());
					for (var i = 0; i < getStep(); i++)
                    {
						IDataSourceResultRow dr;
						// Checking hasNext first means reading past the last row gives null
						// instead of calling next, e.g. a step of 3 with two rows left gives two
						// nodes and a null.
						if (this.fullResultsIterator.hasNext()) {
							dr = (IDataSourceResultRow)this.fullResultsIterator.next();
						} else {
							dr = null;
						}
						if (this.getItNodes().hasNext() && dr != null) {
							this.getNodes()[i] = this.outerNode.outerSource.makeDataNode(dr);
						} else {
							this.getNodes()[i] = null;
						}
					}
					return this.getNodes()[0];
				}

				/// <summary>
				/// Always throws, so rows can never be deleted through this iterator.
				/// </summary>
				public override void remove() {
					var message = "DataSourceIterator does not support remove";
					throw new java.lang.UnsupportedOperationException(message);
				}
			}
		}
	}
}
