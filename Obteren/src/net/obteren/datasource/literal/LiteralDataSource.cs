using System.Runtime.CompilerServices;

namespace net.obteren.datasource.literal
{
	/// <summary>
	/// An implementation of the DataSourceProvider interface to wrap a literal (probably a Collection).
	/// 
	/// This data source should ONLY be used in cases in which the collection will NOT be updated externally
	/// as they are not resolved as you iterate.
	/// 
	/// This class wraps a value as a dataSource, similar to passing a value in
	/// Velocity. The use case is a work order where there is a sub-report based
	/// on a "sub-object". For example, an invoice that has an address object; and
	/// there is an address sub-report that has parameters that are the
	/// properties of an address object. The invoice can pass the address below
	/// the invoice as in:
	/// <br/><br/>
	/// {put name="&lt;address location&gt;" value="invoice.addess"}
	/// {oc-report date="sub-report' parameters="&lt;&lt;name&gt;&gt;"}
	/// This is easier to set up than, say, separate XML files. Plus it will support
	/// a collection so you could do something like:
	/// {oc-report date="sub-report' parameters="&lt;&lt;name&gt;&gt;">{for-each select:"addresses"}
	/// </summary>
	public class LiteralDataSource : net.obteren.datasource.abstract_datasource.AbstractDataSource, net.obteren.datasource.DataSourceProvider
	{
		private net.obteren.datasource.literal.LiteralQueryHelper helper;

		/// <summary>
		/// A Collection is copied element by element and an array is spread into the list; any
		/// other value, including a single object, becomes a one-item list. The copy is taken at
		/// construction, so later changes to the source collection are not seen.
		/// </summary>
		public LiteralDataSource(object data, net.obteren.datasource.abstract_datasource.IDataSourceQueryHelper relayQueryHelper, net.obteren.datasource.abstract_datasource.AbstractDataSourceNode parentDataSourceNode)
		{
			this.helper = new net.obteren.datasource.literal.LiteralQueryHelper(relayQueryHelper);
			java.util.ArrayList list = new java.util.ArrayList();
			if (data is java.util.Collection)
			{
				net.obteren.env.TRAP.trap();
				list.addAll((java.util.Collection)data);
			}
			else if (java.lang.Object.instancehelper_getClass(data).isArray())
			{
				// The cast to object[] throws for arrays of primitives such as int[].
				java.util.Collections.addAll(list, (object[])data);
			}
			else
			{
				list.add(data);
			}
			// A sub-report inherits the parameters of the data source that owns the parent node,
			// so values put by the outer report stay visible.
			if (parentDataSourceNode != null)
				this.setParameters(parentDataSourceNode.getDataSourceProvider().getParameters());
			this.rootNode = new net.obteren.datasource.literal.LiteralDataSourceNode(this, list, parentDataSourceNode);
		}

		public override net.obteren.datasource.DataSourceNode getRootNode()
		{
			return this.rootNode;
		}

		public LiteralDataSource(object data, net.obteren.datasource.abstract_datasource.IDataSourceQueryHelper relayQueryHelper) : this(data, relayQueryHelper, null)
		{
		}

		protected internal LiteralDataSource()
		{
		}

		public override net.obteren.datasource.abstract_datasource.IDataSourceQueryHelper getQueryHelper()
		{
			return this.helper;
		}

		public override string getDatasourceName()
		{
			return "literal";
		}

		public override void close()
		{
			net.obteren.env.TRAP.trap();
		}

		public override int getQueryMode(string query, net.obteren.tags.BaseTag tag)
		{
			net.obteren.env.TRAP.trap();
			// A query starting with "=" returns mode 2 and anything else returns mode 1. The node
			// class applies a fuller rule.
			return !java.lang.String.instancehelper_startsWith(query, "=") ? 1 : 2;
		}

		public override bool supportsDataSets()
		{
			net.obteren.env.TRAP.trap();
			return false;
		}

		public override int getParamMode()
		{
			net.obteren.env.TRAP.trap();
			return this.getProperties().getApiInt("sql.parameters");
		}

		public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
		{
			net.obteren.env.TRAP.trap();
			throw new java.lang.UnsupportedOperationException();
		}

		public override void setParamMode(int mode)
		{
			net.obteren.env.TRAP.trap();
			throw new java.lang.UnsupportedOperationException();
		}

		public virtual bool isSelect(string select, bool textIsNode)
		{
			net.obteren.env.TRAP.trap();
			return false;
		}
	}
}
