/*
 * Runs report queries against a parent data source through a named data set, for parents that
 * report supportsDataSets. The constructor stores the parent, the data set's select and its name,
 * then builds a DataSetQueryHelper with the same three values. When a node parses a query, it
 * first asks the parent to merge that query with the stored select and name, and the base parse
 * then handles the merged text. Query results come from the parent's own query helper and are
 * wrapped in a DataSetResultSet. During for-each iteration, a new DataSetDataSourceNode is made
 * for each row, and closing this source also closes the parent.
 */
using java.io;
using java.util;
using Exception = System.Exception;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
namespace net.obteren.datasource.dataset
{
	public partial class DataSetDataSource:AbstractDataSource
	{
		virtual protected internal DataSetQueryHelper makeQueryHelper(AbstractDataSource dsp, string select, string name)
		{
			return new DataSetQueryHelper(dsp, select, name);
		}
		public override IDataSourceQueryHelper getQueryHelper()
		{
			return queryHelper;
		}
		public override System.String getDatasourceName()
		{
			return "dataset";
		}
		internal Logger logger;
		private System.String name;
		private System.String select;
		private AbstractDataSource dsp;
		private DataSetQueryHelper queryHelper;
		/// <summary> Constructor.
		/// 
		/// </summary>
		public DataSetDataSource(System.String name, System.String select, DataSourceProvider dsp):base()
		{
			logger = Logger.getLogger(typeof(DataSetDataSource));
			// This cast needs the provider to derive from DataSourceBase. The check that it is an
			// AbstractDataSource only happens a few lines further down.
			if (!((DataSourceBase)dsp).supportsDataSets())
				throw new DataConnectionException(dsp.getDatasourceName() + " does not support data sets");
			// make the root node.
			rootNode = makeDataSourceNode(null);
			this.name = name;
			this.select = select;
			if (!(dsp is AbstractDataSource))
				throw new DataConnectionException(dsp.getDatasourceName() + " does not support data sets");
			this.dsp = (AbstractDataSource)dsp; 
			// The helper receives the same select and name, and they stay fixed for the life of
			// this source.
			queryHelper = makeQueryHelper((AbstractDataSource)dsp, select, name);
		}
		
		virtual protected internal DataSetDataSourceNode makeDataSourceNode(IDataSourceResultRow row)
		{
            return new DataSetDataSourceNode(this, this, row);
		}
		
		public override void  close()
		{
			// The parent is closed along with this source, so after construction this object owns
			// the parent.
			if (dsp != null)
				dsp.close();
		}
		
		virtual public AbstractDataSource getParentDataSource()
		{
			return dsp;
		}
		
		public override int getQueryMode(string query, BaseTag tag)
		{
			return dsp.getQueryMode(query, tag);
		}

		/// <summary>
		/// Because this returns false, passing one DataSetDataSource as the parent of another makes
		/// the constructor throw DataConnectionException.
		/// </summary>
		public override bool supportsDataSets()
		{
			return false;
		}

		public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
		{
			return null;
		}
		
		public partial class DataSetDataSourceNode:AbstractDataSourceNode
		{
			internal DataSetDataSource outerInstance;

			public DataSetDataSourceNode(DataSetDataSource outerInstance, AbstractDataSource abstractDataSource) : base(abstractDataSource)
			{
				this.outerInstance = outerInstance;
			}

			public DataSetDataSourceNode(DataSetDataSource outerInstance, AbstractDataSource abstractDataSource, IDataSourceResultRow row) : base(abstractDataSource)
			{
				this.outerInstance = outerInstance;
				resultRow = row;
			}

            override protected internal DataSourceIterator makeDataSourceIterator(net.obteren.tags.ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new DataSetDataSourceIterator(this, tag, stack, data);
            }
			/// <summary>
			/// Every string is treated as a select, whatever its content and whether or not it is a
			/// text node.
			/// </summary>
			override public bool isSelect(System.String select, bool isTextNode)
			{
				return true;
			}
			
			override public int getQueryMode(string query, BaseTag tag)
			{
				return outerInstance.dsp.getQueryMode(query, tag);
			}
			
            override public ParsedQuery parse(string query, DataSourceNode[] stack, int mode, int returnType, string tagType, bool ignoreUndefinedParams)
			{
                var ignoreUndefined = ignoreUndefinedParams ? 1 : 0;
                // The parent decides how the data set's select, this query and the data set name
                // are merged. Only the merged text reaches base.parse.
                query = outerInstance.dsp.combineQueryForDataSet(outerInstance.select, query, outerInstance.name);
                return base.parse(query, stack, mode, returnType, tagType, ignoreUndefined != 0);
			}

			[System.Serializable]
			public partial class DataSetDataSourceIterator : AbstractDataSourceIterator
			{
				internal DataSetDataSourceNode outerNode;

				public DataSetDataSourceIterator(DataSetDataSourceNode outerNode, net.obteren.tags.ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet resultSet) : base(outerNode.abstractDataSource, tag, stack, resultSet)
				{
					this.outerNode = outerNode;
				}

				/// <summary>
				/// Advances by one step. The count goes up by one and the index goes up by
				/// getStep(). Then getStep() rows are pulled from fullResultsIterator into slots 0
				/// to step-1 of getNodes(). For example, with a step of 2 and an index of 0, the
				/// index becomes 2 and two rows are read, giving two nodes. A slot is set to null
				/// when getItNodes() has no next item or the row is null. Only the first slot is
				/// returned.
				/// </summary>
				public override object next()
				{
					setCount(getCount() + 1);
					setIndex(getIndex() + getStep());
					for (int i = 0; i < getStep(); i++)
					{
						IDataSourceResultRow row = (IDataSourceResultRow)fullResultsIterator.next();
						// fullResultsIterator.next() has already been called for this slot before
						// this check runs, so one row is read per slot in every case.
						if (!getItNodes().hasNext() || row == null)
							getNodes()[i] = null;
						else
							getNodes()[i] = outerNode.outerInstance.makeDataSourceNode(row);
					}
					return getNodes()[0];
				}
			}
			
		}
    }
	
	/// <summary>
	/// Keeps the query it was built with, but every method delegates to the wrapped results.
	/// getResultSetQuery returns the wrapped set's query, not the stored one.
	/// </summary>
	public class DataSetResultSet : java.lang.Object, IDataSourceResultSet
	{
		protected internal System.String query;
		protected internal IDataSourceResultSet results;
		
		/// <summary> Constructor..
		/// 
		/// </summary>
		/// <param name="query">The query to get the children.
		/// </param>
		/// <param name="results">The actual database results.
		/// </param>
		public DataSetResultSet(System.String query, IDataSourceResultSet results):base()
		{
			this.query = query;
			this.results = results;
		}
		
		public virtual IDataSourceResultRow getFirst()
		{
			return results.getFirst();
		}
		
		public virtual Iterator getRowIterator()
		{
			return results.getRowIterator();
		}
		
		public virtual System.String getResultSetQuery()
		{
			return results.getResultSetQuery();
		}
		
		public virtual void  close()
		{
			if (results != null)
				results.close();
		}
		
		public virtual bool isEmpty()
		{
			return results.isEmpty();
		}
	}
	
	/// <summary>
	/// Forwards almost every call to the parent's query helper, fetching it through
	/// dsp.getQueryHelper() on each call. The data set query and name are only stored here.
	/// </summary>
	public class DataSetQueryHelper : java.lang.Object, IDataSourceQueryHelper
	{
		protected internal AbstractDataSource dsp;
		internal System.String dataSetQuery;
		internal System.String dataSetName;
		private static Logger log = Logger.getLogger(typeof(DataSetQueryHelper));
		
		
		/// <summary> Constructor..
		/// 
		/// </summary>
		/// <param name="dsp">Our AbstractDataSource.
		/// </param>
		/// <param name="dataSetQuery"> The data set query, without our words, just like a normal query
		/// This can't be changed, as we may need it to process results.
		/// 
		/// </param>
		/// <param name="dataSetName">The data set name we need to parse out of the query to use for our data set.
		/// This can't be changed, as we may need it to process results.
		/// </param>
		public DataSetQueryHelper(AbstractDataSource dsp, System.String dataSetQuery, System.String dataSetName):base()
		{

			this.dsp = dsp;
            

            this.dataSetQuery = dataSetQuery;
			this.dataSetName = dataSetName;
		}

        virtual protected internal DataSetResultSet makeDataSetResultSet(System.String query, System.String tagType)
		{
			// The query goes to the parent's helper unchanged; it has already been merged during
			// parse.
			return new DataSetResultSet(query, dsp.getQueryHelper().getQueryResults(query, tagType));
		}
		
		virtual public DataSetResultSet getQueryResults(System.String query, System.String tagType)
		{
			DataSetResultSet rtn = makeDataSetResultSet(query, tagType);
			return rtn;
		}

		/// <summary>
		/// This explicit interface method sends interface callers to the public overload, which
		/// returns the concrete DataSetResultSet.
		/// </summary>
		IDataSourceResultSet IDataSourceQueryHelper.getQueryResults(System.String query, System.String tagType)
		{
			return getQueryResults(query, tagType);
		}

		virtual public System.String substituteVariables(System.String[] queryParts, System.Object[] toInsert, System.String query, List parameters)
		{
			return dsp.getQueryHelper().substituteVariables(queryParts, toInsert, query, parameters);
		}
		
		virtual public System.String valueToString(System.Object @object)
		{
			return dsp.getQueryHelper().valueToString(@object);
		}
		
		virtual public Iterator selectNodes(IDataSourceResultSet resultSet)
		{
			return dsp.getQueryHelper().selectNodes(resultSet);
		}
		
		virtual public bool isValidSet(System.Object value)
		{
			return dsp.getQueryHelper().isValidSet(value);
		}
		
		virtual public System.String getValueFromKey(System.Object o)
		{
			return dsp.getQueryHelper().getValueFromKey(o);
		}
		
		virtual public bool isValidQuery(System.String query)
		{
			return dsp.getQueryHelper().isValidQuery(query);
		}
		
		/// <summary>
		/// Returns the query unchanged and ignores the result row.
		/// </summary>
		public virtual System.String fixQuery(System.String query, IDataSourceResultRow resultRow)
		{
			return query;
		}
		
		/// <summary>
		/// Returns the query string itself, unchanged.
		/// </summary>
		public virtual System.Object resultSetToString(System.String query)
		{
			return query;
		}
	}
}
