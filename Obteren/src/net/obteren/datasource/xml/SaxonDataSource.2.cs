/*
 * Steps an XPath iterator forward by one step, turning up to step result rows into data source
 * nodes in the node buffer and returning the first slot.
 */
using javax.xml.xpath;
using org.w3c.dom;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;

namespace net.obteren.datasource.xml {
	public partial class SaxonDataSource : AbstractDataSource, javax.xml.@namespace.NamespaceContext, DataSourceProvider
    {
		public partial class XpathDataSourceNode : AbstractDataSourceNode
        {
			/// <summary>To provide objects as token values for XPath list processing</summary>
			public partial class XpathDataSourceIterator : AbstractDataSourceIterator
            {
				public override object next()
                {
					setCount(getCount() + 1);
					setIndex(getIndex() + getStep());
					for (var i = 0; i < getStep(); i++)
                    {
						IDataSourceResultRow dr;
						// Rows past the end become null rather than a further next call, e.g. a
						// step of 2 with one row left fills slot 0 and leaves slot 1 null.
						if (this.fullResultsIterator.hasNext()) {
							dr = (IDataSourceResultRow)this.fullResultsIterator.next();
						} else {
							dr = null;
						}
						// A slot is also null when the item nodes are exhausted, even if a row was
						// read.
						if (this.getItNodes().hasNext() && dr != null) {
							this.getNodes()[i] = this.outerNode.outerSource.makeDataSourceNode(dr);
						} else
                        {
							this.getNodes()[i] = null;
						}
					}
					return this.getNodes()[0];
				}
			}
		}
	}
}
