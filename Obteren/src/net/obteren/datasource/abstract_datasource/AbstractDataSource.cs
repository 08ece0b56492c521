using System;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.xmlreport;

namespace net.obteren.datasource.abstract_datasource
{
	/// <summary>
	/// Base of the data sources that read their data as result sets of rows through a query
	/// helper (JSON, XML, literal, data set, and the .NET ones: ADO, OData, Salesforce). It holds
	/// the root node, the parameters (values of ${var}), the named queries of query tags, and
	/// the common parts of DataSourceProvider.
	/// </summary>
	public abstract class AbstractDataSource : DataSourceBase, DataSourceProvider
	{
		/// <summary>The node a template's first selects run against; subclasses create it.</summary>
		protected internal DataSourceNode rootNode;

		/// <summary>The rows of the query tags run so far, by their var name (QueryPair).</summary>
		protected internal java.util.Map queries;

		private java.util.Map parameters;

		/// <summary>The parameter mode set through setParamMode; -1 uses the sql.parameters setting.</summary>
		private int paramMode;

		protected AbstractDataSource()
		{
			queries = new java.util.HashMap();
			parameters = new java.util.HashMap();
			paramMode = BaseTag.PARAM_MODE_UNKNOWN;
		}

		public abstract IDataSourceQueryHelper getQueryHelper();

		public abstract string getDatasourceName();

		public abstract int getQueryMode(string query, BaseTag tag);

		/// <summary>The query that runs the text's query against the data set "$[dataSetName]".</summary>
		public abstract string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName);

		public abstract void close();

		public virtual DataSourceNode getRootNode()
		{
			return rootNode;
		}

		/// <summary>Sets the parameters the template reads as ${name}; null clears them.</summary>
		public virtual void setParameters(java.util.Map map)
		{
			parameters = map == null ? new java.util.HashMap() : map;
		}

		public virtual java.util.Map getParameters()
		{
			return parameters;
		}

		/// <summary>
		/// How parameters go into queries (BaseTag.PARAM_MODE_*): the mode set, else the
		/// sql.parameters setting.
		/// </summary>
		public virtual int getParamMode()
		{
			if (paramMode != BaseTag.PARAM_MODE_UNKNOWN)
				return paramMode;
			return getProperties().getApiInt("sql.parameters");
		}

		public virtual void setParamMode(int mode)
		{
			paramMode = mode;
		}

		public virtual TagAttributes[] getTagAttributes()
		{
			return DataSourceTags.tagAttrs;
		}

		/// <summary>Checks the tag's attributes against its description (not strictly).</summary>
		public virtual void validateTag(BaseTag tag)
		{
			TagAttributes.validateTag(tag, getTagAttributes(), false);
		}

		/// <summary>Every select is allowed as written.</summary>
		public virtual void approveDenyModifySelect(BaseTag tag)
		{
		}

		public virtual void populateDatasourceException(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
		{
			SetDseProps(dse, tag, stack);
		}

		/// <summary>
		/// Adds what the exception does not hold yet: the tag, the parameters, the loops on the
		/// node stack with their current fields, and the query tags run so far.
		/// </summary>
		public virtual void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
		{
			java.util.ArrayList loops = new java.util.ArrayList();
			if (stack != null)
			{
				for (int i = 0; i < stack.Length; i++)
				{
					AbstractDataSourceIterator iter = stack[i] == null ? null : stack[i].getIterator() as AbstractDataSourceIterator;
					if (iter != null && iter.getTag() != null)
						loops.add(new DataSourceException.ForEachInfo(iter.getTag(), fieldsOf(stack[i].getCursor())));
				}
			}
			java.util.ArrayList queryInfos = new java.util.ArrayList();
			java.util.Iterator it = queries.values().iterator();
			while (it.hasNext())
			{
				QueryPair pair = (QueryPair)it.next();
				if (pair.tag is QueryTag)
					queryInfos.add(new DataSourceException.QueryInfo((QueryTag)pair.tag, fieldsOf(pair.queryRow)));
			}
			dse.setProperties(tag, parameters, (DataSourceException.ForEachInfo[])loops.toArray(new DataSourceException.ForEachInfo[loops.size()]), (DataSourceException.QueryInfo[])queryInfos.toArray(new DataSourceException.QueryInfo[queryInfos.size()]));
		}

		private static java.util.Map fieldsOf(object row)
		{
			return row is IDataSourceResultRow ? ((IDataSourceResultRow)row).getAllFields() : null;
		}

		/// <summary>The value a row stands for when it is used as a value (its value mode).</summary>
		public virtual object returnValue(IDataSourceResultRow row, string tagType)
		{
			return row == null ? null : row.getValue(1, tagType);
		}

		/// <summary>
		/// The node at the given index of the loop's current step (${item[n]} for a loop with a
		/// step); null when the loop has none there.
		/// </summary>
		public virtual DataSourceNode dataSourceNodeWithIndex(int index, DataSourceIterator iter, ForEachTag forEach)
		{
			try
			{
				return iter.getNode(index);
			}
			catch (java.util.NoSuchElementException)
			{
				return null;
			}
		}
	}
}
