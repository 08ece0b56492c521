/*
 * Wraps either the whole list of literal values (the root node) or one result row built during
 * iteration. The list fills the result set from createResultSet, and makeDataSourceIterator passes
 * a result set to LiteralDataSourceIterator, which makes a row node for each row. getQueryMode
 * picks the mode from the query's prefix, or else asks the parent node or the data source's root
 * node.
 */
using System.Runtime.CompilerServices;

namespace net.obteren.datasource.literal
{
	public class LiteralDataSourceNode : net.obteren.datasource.abstract_datasource.AbstractDataSourceNode
	{
		/// <summary>
		/// Set only by the list constructor; a node built from a single result row leaves it null.
		/// </summary>
		private java.util.ArrayList data;

		private net.obteren.datasource.abstract_datasource.AbstractDataSourceNode parentDataSourceNode;

		public virtual net.obteren.datasource.abstract_datasource.AbstractDataSourceNode getParentDataSourceNode()
		{
			return this.parentDataSourceNode;
		}

		public virtual net.obteren.datasource.abstract_datasource.IDataSourceResultSet createResultSet()
		{
			return new net.obteren.datasource.literal.LiteralResultSet(this.data);
		}

		/// <exception cref="net.obteren.env.DataSourceException"></exception>
		protected internal override net.obteren.datasource.DataSourceIterator makeDataSourceIterator(net.obteren.tags.ForEachTag tag, net.obteren.datasource.DataSourceNode[] stack, net.obteren.datasource.abstract_datasource.IDataSourceResultSet data)
		{
			return new net.obteren.datasource.literal.LiteralDataSourceIterator((net.obteren.datasource.literal.LiteralDataSource)this.abstractDataSource, tag, stack, data);
		}

		public LiteralDataSourceNode(net.obteren.datasource.literal.LiteralDataSource literalDataSource, java.util.ArrayList data, net.obteren.datasource.abstract_datasource.AbstractDataSourceNode parentDataSourceNode) : base(literalDataSource)
		{
			this.data = data;
			this.parentDataSourceNode = parentDataSourceNode;
		}

		/// <summary>
		/// A row node leaves parentDataSourceNode null, so its getQueryMode goes on to the data
		/// source's root node.
		/// </summary>
		public LiteralDataSourceNode(net.obteren.datasource.literal.LiteralDataSource literalDataSource, net.obteren.datasource.abstract_datasource.IDataSourceResultRow s) : base(literalDataSource)
		{
			this.resultRow = s;
		}

		public override bool isSelect(string select, bool textIsNode)
		{
			return false;
		}

		/// <exception cref="net.obteren.env.DataSourceException"></exception>
		public override int getQueryMode(string query, net.obteren.tags.BaseTag tag)
		{
			// Prefixes decide first: "=x" gives 2 and "'abc" gives 1, and no parent or root node
			// is asked.
			if (java.lang.String.instancehelper_startsWith(query, "="))
			{
				return 2;
			}
			else if (java.lang.String.instancehelper_startsWith(query, "'"))
			{
				return 1;
			}
			else if (this.parentDataSourceNode != null)
			{
				return this.parentDataSourceNode.getQueryMode(query, tag);
			}
			else if (this.abstractDataSource != null && this.abstractDataSource.getRootNode() != null && this.abstractDataSource.getRootNode() != this)
			{
				// Checking that the root is not this node stops the root node from calling itself
				// over and over.
				return this.abstractDataSource.getRootNode().getQueryMode(query, tag);
			}
			else
			{
				// Only a root node with no parent gets here, and it hands the choice to
				// StringUtils with 0 as the first argument.
				return net.obteren.util.StringUtils.getActualQueryMode(0, query, tag);
			}
		}

		public override bool isLiteralDataSourceNode()
		{
			return true;
		}
	}
}
