using System;
using System.Collections.Generic;
using System.Linq;

using OblaLor.net.obteren.AccessProviders;
using OblaLor.net.obteren.datasource.abstract_datasource;

using net.obteren.datasource.abstract_datasource;
using net.obteren.util;

namespace LorriNex.net.obteren.odata
  {
    /// <summary>
    /// This is an odata implementation of the Query Helper.  This is code to allow the engine
    /// to easily query this data source.
    /// </summary>
    public class ODataQueryHelper : IDataSourceDotNetQueryHelper
      {
        /// <summary>
        /// The connection string used to open this object.
        /// </summary>
        private readonly string connectionString;

        /// <summary>
        /// The datasource parent.
        /// </summary>
        private readonly ODataDataSourceBase dsp;

        /// <summary>
        /// The provider.
        /// </summary>
        private readonly BaseFullAccessProvider provider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ODataQueryHelper"/> class.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="connectionString">The connection string.</param>
        /// <param name="oDataDataSourceBase">The odata data source base.</param>
        public ODataQueryHelper(BaseFullAccessProvider provider, string connectionString, ODataDataSourceBase oDataDataSourceBase)
          {
            this.provider = provider;
            this.connectionString = connectionString;
            dsp = oDataDataSourceBase;
          }

        /// <summary>Uses a query to fetch a result set from a datasource like a database.</summary>
        /// <param name="query">The query.</param>
        /// <param name="tagType">Type of the tag.</param>
        /// <returns></returns>
        public IDataSourceResultSet getQueryResults(string query, string tagType)
          {
            // A connection is opened for every query through the provider, not taken from the data
            // source.
            var connection = (BaseFullAccessProvider.ConnectionFull)provider.establishConnection(connectionString, null);
            return new ODataResultSet(dsp.ReadList(connection, query), query);
          }

        /// <summary>Substitutes the variables in the query provided in queryParts (which are obtained by break
        /// the Query on variables - basically all of the // normal text and the variables (in format "${(*)}
        /// then inserts the toInsert text in each. Called from over 0n queryBuilder formatQuery with handling
        /// what to do if table or order by is not listed.</summary>
        /// <param name="queryParts">The query parts.</param>
        /// <param name="toInsert">To insert.</param>
        /// <param name="querytext">The querytext.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public string substituteVariables(string[] queryParts, object[] toInsert, string querytext,
          List<VarResults> parameters)
          {
            // The query parts and parameter list are ignored; the URI is built from the "Url"
            // property, the query text and the inserted values alone. This throws if the
            // connection string has no "Url" key.
            return dsp.BuildUri(provider.GetConnectionStringProperties(connectionString)["Url"], querytext, toInsert.ToList());
          }

        /// <summary>Substitutes the variables in the query provided in queryParts (which are obtained by break
        /// the Query on variables - basically all of the // normal text and the variables (in format "${(*)}
        /// then inserts the toInsert text in each. Called from over 0n queryBuilder formatQuery with handling
        /// what to do if table or order by is not listed.</summary>
        /// <param name="queryParts">The query parts.</param>
        /// <param name="toInsert">To insert.</param>
        /// <param name="querytext">The querytext.</param>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public string substituteVariables(string[] queryParts, object[] toInsert, string querytext, java.util.List parameters)
          {
            // Copies the Java list into a .NET list; every element must be a VarResults or the
            // cast throws.
            var list = new List<VarResults>();
            for (int i = 0; i < parameters.size(); i++)
              {
                list.Add((VarResults)parameters.get(i));
              }

            return substituteVariables(queryParts, toInsert, querytext, list);
          }

        /// <summary>
        /// Tests if the query is generic (like '/' or '*') - in which case it's not a real odata select.
        /// </summary>
        /// <param name="select">The select query.</param>
        /// <returns></returns>
        public bool isSelect(string select)
          {
            return StringUtils.isODataSelect(select);
          }

        /// <summary>Selects the nodes for the result set.</summary>
        /// <param name="idsrs">The idsrs.</param>
        /// <returns></returns>
        public java.util.Iterator selectNodes(IDataSourceResultSet idsrs)
          {
            return idsrs.getRowIterator();
          }

        /// <summary>
        /// Returns the value converted to a string.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string valueToString(object obj)
          {
            // A null value throws here; getValueFromKey is the null-tolerant path.
            return obj.ToString();
          }

        /// <summary>
        /// Determines whether the value recvied from the selection is a valid result set.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool isValidSet(object value)
          {
            return value is ODataResultSet;
          }

    #region IDataSourceQueryHelper Members
        /// <summary>
        /// Converts the query returned by foreach to a query-string.
        /// </summary>
        /// <param name="o">The query result (usually an item from result set or group or whatever)</param>
        /// <returns></returns>
        public string getValueFromKey(object o)
          {
            if (o == null)
              return null;
            // A result set is turned back into its query text so it can be run again as a
            // sub-select.
            if (o is ODataResultSet)
              return ((ODataResultSet) o).getResultSetQuery();
            return o.ToString();
          }

        /// <summary>
        /// Tests if the query is generic (like '/' or '*') - in which case it's not a real odata select.
        /// </summary>
        /// <param name="select">The select query.</param>
        /// <returns></returns>
        public bool IsSelect(string select)
        {
            return isSelect(select);
        }
        public bool isValidQuery(string query)
          {
            return isSelect(query);
          }

        public string fixQuery(string query, IDataSourceResultRow resultRow)
          {
            // Queries are passed through unchanged; the row is not used.
            return query;
          }

        public object resultSetToString(string query)
          {
            return query;
          }
    #endregion
      }
  }
