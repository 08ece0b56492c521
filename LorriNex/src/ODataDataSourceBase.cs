using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using log4net;

using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;

using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.AccessProviders;
using OblaLor.net.obteren.datasource.abstract_datasource;

using Ixberia.net.obteren.utils;

using MetaData = ObterenInterfaces.net.obteren.datasource.MetaDataElement;
using StringUtils = net.obteren.util.StringUtils;

namespace LorriNex.net.obteren.odata
  {
    /// <summary>
    /// Implements an ODataDataSource proxy.
    /// </summary>
    public abstract class ODataDataSourceBase : AbstractDataSource, IDataSourceProviderMetaData
      {
        /// <summary>
        /// Logger.
        /// </summary>
        protected static readonly ILog logWriter = LogManager.GetLogger(typeof (ODataDataSourceBase));

        /// <summary>
        /// Gets the current connection.
        /// </summary>
        protected BaseFullAccessProvider.ConnectionFull connection;

        /// <summary>
        /// The connection string with which this object was opened.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// The provider.
        /// </summary>
        private readonly BaseFullAccessProvider provider;

        /// <summary>
        /// Users of this Driver must supply the query engines
        /// </summary>
        protected ODataQueryHelper queryHelper;

        /// <summary>
        /// The utils set up to read the proper version.
        /// </summary>
        private ODataUtilitiesBase utils;

        protected abstract ODataUtilitiesBase CreateUtilsInstance();

	    /// <summary>
	    /// The OData version (eg 4 would be OData v4).
	    /// </summary>
	    public abstract int Version { get; }

        /// <summary>
        /// The OData model.
        /// </summary>
        public abstract object ModelObj { get; }

	    /// <summary>
	    /// Constructor.
	    /// </summary>
	    /// <param name="connectionString">connection string to OData driver, usually in form: "Url=http://somewebsite/api/odata/v1/;UserName=ProviderData;Password=Foo".</param>
	    public ODataDataSourceBase(string connectionString)
	      {
		    if (!connectionString.Contains("Url="))
		      {
			    Trap.trap();
			    connectionString = "Url=" + connectionString + ";";
		      }
		    // The wrapped form is the one stored and passed on, so the provider, the connection
		    // and the query helper all see the same key/value string.
		    this.connectionString = connectionString;
		    this.provider = FullAccessProviderFactory.GetAccessProvider(connectionString);
		    // open the connection
		    this.connection = (BaseFullAccessProvider.ConnectionFull)this.provider.establishConnection(connectionString, null);
		    // Created last because it keeps the provider and connection string; the helper opens
		    // its own connection for each query rather than using the one opened above.
		    queryHelper = new ODataQueryHelper(this.provider, this.connectionString, this);
	      }

	    /// <summary>
	    /// Gets the Utils object to use (implementation matches the right version).
	    /// </summary>
	    /// <value>The utils.</value>
	    public ODataUtilitiesBase Utils
	      {
		    // Built on first use, not in the constructor, because CreateUtilsInstance is abstract
		    // and a derived class may not be ready while this base constructor runs.
		    get { return utils ?? (utils = CreateUtilsInstance()); }
	      }

        /// <summary>
        /// Returns the root node. This is used by the reporting tool to work out the aviable fields. Can return
        /// null if the driver provider does not support it.
        /// </summary>
        /// <value>The metadata root node.</value>
        public IDataSourceMetaData RootNode
          {
            get { return (IDataSourceMetaData)getRootNode(); }
          }

	    /// <summary>
	    /// Gets a dictionary of properties (one for each key/value pair in the connection string).
	    /// </summary>
	    /// <value>Properties.</value>
	    public Dictionary<string, string> Properties
	      {
		    get
		      {
			    Trap.trap();
			    // Parsed again on every read; the returned dictionary is not cached.
			    return this.provider.GetConnectionStringProperties(this.connectionString);
		      }
	      }

	    /// <summary>Indicates if this driver supports data sets.</summary>
	    /// <returns>
	    /// <c>true</c> if data sets are supported.
	    /// </returns>
	    public override bool supportsDataSets()
	      {
		    return true;
	      }

	    /// <summary>
	    /// Shared node logic for both protocol versions; it holds the row it was created for and
	    /// defers most tag handling to the common metadata helper.
	    /// </summary>
	    protected abstract class ODataBaseNode : AbstractDataSourceNode, IAbstractDataSourceMetaData
	      {
		    protected ODataBaseNode(ODataDataSourceBase parentDatasource, IDataSourceResultRow row)
			    : base(parentDatasource)
		      {
			    this.resultRow = row;
		      }

		    public override bool isSelect(string select, bool textIsNode)
		      {
			    return StringUtils.isODataSelect(select);
		      }

		    public override int getQueryMode(string query, BaseTag tag)
		      {
			    // Same query-mode rule as the data source's own getQueryMode; keep the two calls
			    // in step.
			    return StringUtils.getActualQueryMode(3, query, tag);
		      }

		    public IList<MetaDataElement> GetMetaData(BaseTag tag, int index,
		      IList<DataSourceNode> stack)
		      {
			    return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
		      }

		    public object GetForEach(ForEachTag tag, IList<DataSourceNode> stack)
		      {
			    return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
		      }

		    public object GetQuery(BaseTag tag, IList<DataSourceNode> stack)
		      {
			    return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
		      }

		    public string GetSet(SetTag tag, IList<DataSourceNode> stack, java.util.Locale locale)
		      {
			    return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
		      }

		    public string AdjustSelect(string select, IList<DataSourceNode> stack)
                  {
                    return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
                  }

		    public string TopNSelect(string query, int num)
		      {
			    return ODataUtilitiesBase.SelectTopN(query, num);
		      }

            /// <summary>
            /// Builds field metadata by actually running the select limited to one row and reading
            /// the properties of that row. Returns null for an empty select and an empty list when
            /// the query yields no rows, so a service with no data shows no fields.
            /// </summary>
            public IList<MetaDataElement> GetMetaDataHelper(string select, string varName, IEnumerable<DataSourceNode> stack,
		      string tagType, int tagXmlType)
              {
                if (string.IsNullOrEmpty(select))
                    return null;

                var dataSourceProvider = (ODataDataSourceBase)this.abstractDataSource;
                string oldSelect = select;
                // Only one row is needed to learn the shape, so the query is cut to the top 1
                // before it runs; the untrimmed select is kept for the element that is returned.
                select = ODataUtilitiesBase.SelectTopN(select, 1);
                ParsedQuery fullParsedPath = this.parse(select, stack.ToArray(), 0, 0, "", false);
                if (fullParsedPath == null)
                  {
                    TRAP.trap();
                    return null;
                  }
                object rawSet = fullParsedPath.getResult(false);
                            ODataResultRow row = null;
                // Any result that is not an ODataResultSet leaves row null and gives an empty
                // list, the same as an empty set.
                if (rawSet is ODataResultSet)
                  row = (ODataResultRow)((ODataResultSet)rawSet).getFirst();

                if (row == null)
                  {
                    return new List<MetaDataElement>();
                  }

                IList<MetaDataElement> innerMetadata = ResultEntryToMetaDataElements(row.ResultEntry, varName);
                // The single top-level element is a FOR_EACH node holding every field; an empty
                // variable name gives an empty expression instead of "${}".
                return new MetaDataElement[]
                  {
                    new MetaDataElement(varName, null, (varName.Length == 0 ? "" : "${" + varName + "}"), oldSelect,
                      System.Data.DbType.Object, MetaDataElement.NODE_TYPE.FOR_EACH, innerMetadata)
                  };
              }

            /// <summary>
            /// Converts a ResultSet to a list of metadata.
            /// </summary>
            /// <param name="entry">The entry.</param>
            /// <param name="varName">Name of the variable to put in start of each metadata element followed by '.' if not empty.</param>
            /// <returns></returns>
            private static IList<MetaDataElement> ResultEntryToMetaDataElements(ODataUtilitiesBase.ResultEntry entry, string varName)
              {
                List<MetaDataElement> innerMetadata = new List<MetaDataElement>();
                foreach (var prop in entry.Properties)
                  {
                    innerMetadata.Add(ConvertPropertyToMetadata(varName, prop));
                  }
                return innerMetadata;
              }

            /// <summary>
            /// Converts an result row into a meta data object.
            /// </summary>
            /// <param name="varName">Name of the variable to put in start of each metadata element followed by '.' if not empty.</param>
            /// <param name="propOn">The result.</param>
            /// <returns></returns>
            private static MetaDataElement ConvertPropertyToMetadata(string varName, ODataUtilitiesBase.ResultProperty propOn)
              {
                // A complex value is typed GROUP even when its value is null, so its node type
                // stays stable whether or not this sample row carries data.
                ODataUtilitiesBase.ResultComplexValue complex = propOn as ODataUtilitiesBase.ResultComplexValue;
                if (propOn.Value == null)
                  {
                    return new MetaDataElement(propOn.Name, propOn.Name, (varName.Length == 0 ? "" : "${" + varName + "." + propOn.Name + "}"), "",
                      System.Data.DbType.Object, (complex != null ? MetaDataElement.NODE_TYPE.GROUP : MetaDataElement.NODE_TYPE.SIMPLE));
                  }
                if (complex != null)
                  {
                    List<MetaDataElement> complexMetadata = new List<MetaDataElement>();
                    // Child paths are built from the complex name, so a complex "Address" under
                    // "o" gives children under "o.Address".
                    string newVarName = varName + "." + complex.Name;
                    foreach (var prop in complex.Properties)
                      {
                        complexMetadata.Add(ConvertPropertyToMetadata(newVarName, prop));
                      }
                    return new MetaDataElement(propOn.Name, propOn.Name, (varName.Length == 0 ? "" : "${" + varName + "." + propOn.Name + "}"), "",
                      System.Data.DbType.Object, MetaDataElement.NODE_TYPE.GROUP, complexMetadata.ToArray());
                  }

                ODataUtilitiesBase.EntryList entries = propOn.Value as ODataUtilitiesBase.EntryList;
                // A nested list is described from its first entry only; an empty list drops
                // through and is typed from the list object itself.
                if (entries != null && entries.Entries.Count > 0)
                  {
                    string newVarName = varName + "." + propOn.Name;
                    IList<MetaDataElement> innerMetadata = ResultEntryToMetaDataElements(entries.Entries[0], newVarName);
                    // Unlike the other branches this path is always wrapped in "${...}", even with
                    // an empty variable name.
                    return new MetaDataElement(propOn.Name, propOn.Name, "${" + newVarName + "}", "",
                      System.Data.DbType.Object, MetaDataElement.NODE_TYPE.GROUP, innerMetadata);
                  }

                // The column type comes from the runtime type name of the sample value, so a field
                // can be typed differently depending on which row came first.
                System.Data.DbType dbType = ODataUtilitiesBase.TypeNameToDbType(propOn.Value.GetType().Name);
                return new MetaDataElement(propOn.Name, propOn.Name,
                  (varName.Length == 0 ? "" : "${" + varName + "." + propOn.Name + "}"), "", dbType, MetaDataElement.NODE_TYPE.SIMPLE);
              }

            public void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
              {
                this.abstractDataSource.SetDseProps(dse, tag, stack);
              }

		    public abstract class ODataIteratorBase : AbstractDataSourceIterator
		      {
			    protected ODataIteratorBase(ForEachTag t, DataSourceNode[] stack, IDataSourceDotNetResultSet resultSet, ODataDataSourceBase dsp): base(dsp, t, stack, resultSet) {}

			    /// <summary>
			    /// Gets the next value.
			    /// </summary>
			    /// <returns>
			    /// the next object or null if no more left.
			    /// </returns>
			    public abstract override object next();
			    }
		      }

	    /// <returns>The query mode (raw, minimal, strict).</returns>
	    public override int getQueryMode(string query, BaseTag tag)
	      {
		    return StringUtils.getActualQueryMode(3, query, tag);
	      }

	    /// <summary>Returns the name of the datasource driver.</summary>
	    /// <returns>
	    /// datasource name.
	    /// </returns>

	    public override string getDatasourceName()
	      {
		    return "odata";
	      }

	    /// <summary>Combines the data set query with the query: each "$[dataSetName]" in the query is replaced
	    /// by the data set query, joining any following "$" options with '?' or '&amp;'.</summary>
	    /// <returns>The combined query.</returns>
	    public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
	      {
		    StringBuilder qs = new StringBuilder("$[");
		    qs.Append(dataSetName);
		    qs.Append("]");
		    // A "?" already in the data set query means options must be joined with "&" rather
		    // than starting a new query string.
		    bool inMidQuery = dataSetQuery.Contains('?');
		    dataSetName = qs.ToString();
		    // With StringSplitOptions.None, a query made only of the marker splits into two empty
		    // parts, and the data set query is placed between them.
		    string[] parts = query.Split(new[] {dataSetName}, StringSplitOptions.None);
		    StringBuilder sb = new StringBuilder();
		    for (int i = 0; i < parts.Length; i++)
		      {
			    // A part that begins with "$" is an option such as "$top=5" following the data set
			    // query. Example: data set "Orders", query "$[ds]$top=5" gives "Orders?$top=5";
			    // with data set "Orders?$filter=x" it gives "Orders?$filter=x&$top=5".
			    if ((parts[i].StartsWith("$")) && (sb.Length > 0))
			      {
				    if (inMidQuery)
					    sb.Append("&");
				    else
					    sb.Append("?");
			      }
			    sb.Append(parts[i]);
			    if (i < (parts.Length - 1))
				    sb.Append(dataSetQuery);
		      }
		    // An empty query leaves the builder empty, so the data set query alone is returned.
		    if (sb.Length == 0)
			    sb.Append(dataSetQuery);
		    return sb.ToString();
	      }

	    /// <summary>Closes this instance.</summary>
	    public override void close()
	      {
		    // Releases the connection opened in the constructor.
		    if (logWriter.IsDebugEnabled)
			    logWriter.Debug("close()");
		    IDisposable disposableConnection = connection;
		    if (disposableConnection != null)
			    disposableConnection.Dispose();
		    this.connection = null;
	      }

	    /// <summary>Gets the query helper.</summary>
	    /// <returns>
	    /// query helper.
	    /// </returns>
	    public override IDataSourceQueryHelper getQueryHelper()
	      {
		    return queryHelper;
	      }

	    protected abstract void ReadModel();

        internal abstract ODataUtilitiesBase.ReadListResult ReadList(BaseFullAccessProvider.ConnectionFull connection, string query);

		/// <summary>
		/// This method builds URI (Uri class) from input. 
		/// Input is a Root uri (of OData service document).
		/// </summary>
		/// <param name="rootUri">Root Uri string</param>
		/// <param name="selectUri">Uri string</param>
		/// <param name="parameters">function params for Function Import</param>
		/// <returns>A Uri instance</returns>
		internal abstract string BuildUri(string rootUri, string selectUri, List<object> parameters);
      }
  }
