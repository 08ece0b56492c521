/*
 * Provides an ADO.NET-backed data source that report tags query for values, conditions, loops and
 * metadata. The static constructor reads application settings once per process. Each instance
 * constructor resolves a provider factory and vendor, then `ctor()` reads runtime properties and
 * builds the `AdoQueryHelper`. That helper is handed out through `getQueryHelper()` and is the way
 * connections are opened and closed, while `createConnection()` builds, wraps and opens a fresh
 * connection on demand. The nested `AdoNode` evaluates if-tags, hands metadata work to
 * `AbstractDataSourceMetaDataHelper` and builds `AdoIterator`s, which wrap each fetched row in a
 * new `AdoNode`.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using ObterenInterfaces.net.obteren.datasource;
using WindwardPlatform.net.windward.config;
using OblaLor.net.obteren.datasource.abstract_datasource;
using Float = System.Single;
using ikvm.extensions;
using ikvm.lang;
using Int32 = System.Int32;
using Int64 = System.Int64;
using Object = java.lang.Object;
using Throwable = System.Exception;
using Ixberia.net.obteren.utils;
using Ixberia.net.obteren.utils.ado;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.macro;
using net.obteren.utils.ado;
using net.obteren.xmlreport;
using log4net;

namespace OblaLor.net.obteren.datasource.ado
{
    public class AdoDataSource : AbstractDataSource, IDataSourceProviderMetaData
    {
        #pragma warning disable CS0169
        private static readonly UTF8Encoding utf8Encoding;
        private static readonly log4net.ILog logFile;
        /// <summary>
        /// Stays -1 unless the `select-delay` setting parses to a whole number from 1 to 119; it is
        /// passed to the query helper when each instance is built.
        /// </summary>
        private static readonly int debugDelaySeconds = -1;
        private static readonly Regex regexOrderBy;
        private static readonly Regex regexWhere;
        private static readonly bool stripConditionsOnSchemaSelect;
        /// <summary>
        /// Static and shared by all instances: once any instance reads
        /// `sql.close.connection.immediately` as "false" it stays false, and every query helper
        /// built afterwards in the process receives false.
        /// </summary>
        private static bool closeConnectionsImmediately = true;
        /// <summary>
        /// Used by `makeName()` to generate random suffixes.
        /// </summary>
        private readonly Random viewRand = new Random();

        private readonly DbProviderFactory provider;
        private readonly System.Type type;

        private AdoQueryHelper queryHelper;

        private bool quoteParamCheck = true;
        private CommandBehavior schemaCmdBehav = CommandBehavior.SchemaOnly;
        private CommandBehavior singleRowCmdBehav = CommandBehavior.SingleRow;
        /// <summary>
        /// Stays -1 unless the `sql.timeout` property is set; it is handed to the query helper at
        /// the end of `ctor()`.
        /// </summary>
        private int timeout = -1;
        
        #pragma warning restore CS0169
        /// <summary>
        /// Each read asks the query helper for a connection; the `Properties` getter disposes what
        /// it gets through `using`.
        /// </summary>
        private IDbConnection OpenConnection => queryHelper.OpenConnection;

        public override bool supportsDataSets()
        {
            return true;
        }


        public override string getDatasourceName()
        {
            return "sql";
        }

        static AdoDataSource()
        {
            System.Collections.Specialized.NameValueCollection appSettings = ConfigManager.AppSettings;
            utf8Encoding = new System.Text.UTF8Encoding();
            logFile = log4net.LogManager.GetLogger(typeof(AdoDataSource));
            // The setting is applied only if it parses and lies strictly between 0 and 120. For
            // example, "30" sets 30 seconds, while "0", "120" or "abc" leave it at -1. The value
            // is logged whenever the setting is present, even if it was rejected.
            var seldelay = appSettings["select-delay"];
            if (!string.IsNullOrEmpty(seldelay))
            {
                if (Int32.TryParse(seldelay, out var i))
                {
                    if (i > 0 && i < 120)
                        debugDelaySeconds = i;
                }
                logFile.Info($"select-delay = {debugDelaySeconds} seconds");
            }

            // Matches "order by" with whitespace before, between and after the words, ignoring
            // case, so a column merely named "orderby" does not match.
            regexOrderBy = new Regex("[\r\n\t ]+order[\r\n\t ]+by[\r\n\t ]+", RegexOptions.IgnoreCase);
            // Also allows a closing parenthesis before "where" and an opening one after it, so
            // text like ")where(" matches.
            regexWhere = new Regex("[\r\n\t \\)]+where[\r\n\t \\(]+", RegexOptions.IgnoreCase);

            var stripConditions = appSettings["strip-conditions-on-schema-select"];
            if (stripConditions != null)
            {
                // Only the exact text "true", after lower-casing and trimming, turns this on. "
                // TRUE " enables it, while "yes" or "1" leave it false.
                stripConditions = stripConditions.ToLower().trim();
                stripConditionsOnSchemaSelect = stripConditions == "true";
                logFile.Info($"strip-conditions-on-schema-select = {stripConditionsOnSchemaSelect}");
            }
        }

        public AdoDataSource(System.Type type, string connectionString)
        {
            if (logFile.IsDebugEnabled)
                logFile.Debug($"AdoDataSource({type.FullName}, {Ixberia.net.obteren.utils.StringUtils.ScrubPassword(connectionString)})");
            // A null `connectionString` fails at `Trim()` inside this try and so comes out as a
            // `DataConnectionException`.
            try
            {
                this.type = type;
                ConnectionString = connectionString.Trim();
                // The factory is chosen by the connection type's namespace, and the vendor by the
                // namespace of the factory that comes back, so the two lookups may use different
                // keys.
                provider = WrProviderFactories.GetFactory(type.Namespace);
                Vendor = WrProviderFactories.CreateProvider(provider.GetType().Namespace);
                ctor();
            }
            catch (Throwable e)
            {
                // Any `DataConnectionException` passes through unchanged. Every other failure is
                // wrapped with the constructor signature, type name and connection string.
                if (e is DataConnectionException)
                    throw;
                throw new DataConnectionException("AdoDataSource(Type type, string connectionString)", type.FullName,
                    connectionString, null, null, e);
            }
        }

        public AdoDataSource(string providerName, string connectionString)
        {
            if (logFile.IsDebugEnabled)
                logFile.Debug($"AdoDataSource({providerName}, {Ixberia.net.obteren.utils.StringUtils.ScrubPassword(connectionString)})");
            try
            {
                // Here the single provider name selects both the factory and the vendor.
                provider = WrProviderFactories.GetFactory(providerName);
                Vendor = WrProviderFactories.CreateProvider(providerName);
                ConnectionString = connectionString.Trim();
                ctor();
            }
            catch (Throwable e)
            {
                if (e is DataConnectionException)
                    throw;
                throw new DataConnectionException("AdoDataSource(string providerName, string connectionString)",
                    providerName, connectionString, null, null, e);
            }
        }

        /// <summary>
        /// Called last by both constructors. It builds the root node with no row, then reads
        /// optional properties that override field defaults. The query helper is built only after
        /// all overrides are applied, so it sees the final timeout, delay and close-immediately
        /// values.
        /// </summary>
        private void ctor()
        {
            rootNode = new AdoNode(null, this);

            var timeoutString = ObriTro.getProperty("sql.timeout");
            // The timeout is logged only when the property is non-empty and parses as an int.
            if (!string.IsNullOrEmpty(timeoutString) && int.TryParse(timeoutString, out timeout) && logFile.IsInfoEnabled)
                logFile.Info($"set SQL timeout to {timeout}");
            if (ObriTro.getProperty("sql.smart-quote") == "false")
            {
                quoteParamCheck = false;
                if (logFile.IsInfoEnabled)
                    logFile.Info("set smart quote to false");
            }

            if (ObriTro.getProperty("sql.close.connection.immediately") == "false")
            {
                closeConnectionsImmediately = false;
                if (logFile.IsInfoEnabled)
                    logFile.Info("sql.close.connection.immediately set to false");
            }

            var schemaBehavior = ObriTro.getProperty("sql.schema-command-behavior");
            if (!string.IsNullOrEmpty(schemaBehavior))
                try
                {
                    // `Enum.Parse` is called with ignoreCase set to true, so "schemaonly" works.
                    // Because `CommandBehavior` is a flags enum, a comma list such as "SchemaOnly,
                    // KeyInfo" also parses. A bad value is logged as a warning and the default is
                    // kept.
                    schemaCmdBehav = (CommandBehavior) Enum.Parse(typeof(CommandBehavior), schemaBehavior, true);
                    if (logFile.IsInfoEnabled)
                        logFile.Info($"set schema CommandBehavior to {schemaCmdBehav}");
                }
                catch (Throwable)
                {
                    TRAP.trap();
                    logFile.Warn($"could not convert {schemaBehavior} to a CommandBehavior value");
                }
            // The same variable is reused to hold the single-row behavior property, which follows
            // the same parse-or-warn rule.
            schemaBehavior = ObriTro.getProperty("sql.single-row-command-behavior");
            if (!string.IsNullOrEmpty(schemaBehavior))
                try
                {
                    singleRowCmdBehav = (CommandBehavior) Enum.Parse(typeof(CommandBehavior), schemaBehavior, true);
                    if (logFile.IsInfoEnabled)
                        logFile.Info($"set single row CommandBehavior to {singleRowCmdBehav}");
                }
                catch (Throwable)
                {
                    TRAP.trap();
                    logFile.Warn($"could not convert {schemaBehavior} to a CommandBehavior value");
                }

            queryHelper = new AdoQueryHelper(this, logFile, closeConnectionsImmediately, debugDelaySeconds, timeout);
        }

        /// <summary>Our database details if present; otherwise null.</summary>
        public WrVendor Vendor { get; }

        /// <summary>The connection string of the database in use.</summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Returns an open connection wrapped in `DbConnectionWrapper`, and the caller owns it and
        /// must close it. With a vendor, the vendor creates the connection and it is given the
        /// connection string. Without one, the connection type must have a public constructor
        /// taking the connection string and must produce an `IDbConnection`.
        /// </summary>
        internal IDbConnection createConnection()
        {
            IDbConnection conn = null;
            try
            {
                if (Vendor != null)
                {
                    conn = Vendor.CreateConnection();
                    conn.ConnectionString = ConnectionString;
                }
                else
                {
                    Trap.trap();
                    var conStruct = type.GetConstructor(new[] {typeof(string)});
                    if (conStruct == null)
                        throw new DataSourceException("Could not find ctor(string) for type " + type.Name,
                            6);
                    var newObj = conStruct.Invoke(new object[] {ConnectionString});
                    if (newObj == null || !(newObj is IDbConnection))
                        throw new DataSourceException(
                            type.Name + " ctor(string) does not return an object of type IDbConnection",
                            6);

                    conn = (DbConnection) newObj;
                }
                // The connection is wrapped before `Open()` is called, so the wrapper is what gets
                // opened and what is returned.
                conn = new DbConnectionWrapper(conn, "createConnection()");

                if (logFile.IsDebugEnabled)
                    logFile.Debug($"Created connection {conn}");
                conn.Open();

                return conn;
            }
            catch (Throwable e)
            {
                // On any failure a connection that was already created is closed, and errors from
                // that close are ignored. The original error is then rethrown as a
                // `DataSourceException` with code 6.
                try
                {
                    conn?.Close();
                }
                catch (Throwable)
                {
                }

                throw new DataSourceException("createConnection", e, 6);
            }
        }

        /// <summary>
        /// Only a query starting with "${" or "!${", after trimming, gives 10; for example "
        /// ${Total}" gives 10. Null, empty and every other query give 1.
        /// </summary>
        internal static int GetDseSubType(string query)
        {
            if (string.IsNullOrEmpty(query))
                return 1;
            query = query.ToLower().Trim();
            if (query.StartsWith("${") || query.StartsWith("!${"))
                return 10;
            return 1;
        }

        public override IDataSourceQueryHelper getQueryHelper()
        {
            return queryHelper;
        }

        /// <summary>
        /// Exceptions from closing the helper's connection are logged as warnings and never
        /// propagate out of `close()`.
        /// </summary>
        public override void close()
        {
            if (logFile.IsDebugEnabled)
                logFile.Debug("close()");
            try
            {
                queryHelper.CloseConnection();
            }
            catch (Throwable e)
            {
                // don't care at this point.
                logFile.Warn("close connection", e);
            }
        }

        public override int getQueryMode(string query, BaseTag tag)
        {
            return getActualQueryMode(query, tag);
        }

        /**
	* This messy mess attempts to statically evaluate the query to figure out if this is a mode 1 or mode 2 query.
	* @param query query
	* @param tag tag
	* @return mode
	*/
        private int getActualQueryMode(string query, BaseTag tag)
        {
            // Always passes the fixed value 2 as the first argument to the shared mode detector.
            return global::net.obteren.util.StringUtils.getActualQueryMode(2, query, tag);
        }

        // Meta data collection functions

        /**
	* Return a list of all tags and attributes that this DataSource supports, and a description
	* of how they are used.
	*
	* @return A TagAttributes[] containing 0 or more types of tags supported.
	*/
        public virtual TagAttributes[] getTagAttributes()
        {
            return DataSourceTags.tagAttrs;
        }

        /**
	* Used to determine how to combine the main query and the DataSetTag's query in order
	* to be able to search on the dataSet tables.
	* @param dataSetQuery The query for the $[name].
	* @param query The main query for the text (which refs $[name]).
	* @param dataSetName The name of the $[].
	* @return The combined query.
	*/
        public override string combineQueryForDataSet(string dataSetQuery, string query,
            string dataSetName)
        {
            // The check is case-insensitive but does not trim, so a query with leading spaces is
            // treated as non-SQL and the data-set query is inserted without parentheses.
            var isQuerySql = query.ToLower().StartsWith("select");

            // build the text we are going to replace.
            var replace = new StringBuilder("$[");
            replace.Append(dataSetName);
            replace.Append("]");

            // build the text we are replacing it with. We do this so we are not fooled by fields
            // and parameter references that match part of the table name.
            var replaceWith = new StringBuilder();
            if (isQuerySql)
                replaceWith.Append("(");
            replaceWith.Append(dataSetQuery);
            if (isQuerySql)
                replaceWith.Append(")");
            replaceWith.Append(" ");
            // Example: data set "orders" with "select * from o" inside "select * from $[orders]"
            // becomes "select * from (select * from o) " followed by the vendor's safe name for
            // "orders", or the plain name when there is no vendor.
            replaceWith.Append(Vendor?.SafeTableName(dataSetName) ?? dataSetName);

            // `Replace` swaps every occurrence of "$[name]". The match is case-sensitive, so
            // "$[Orders]" is left alone when the name is "orders".
            return query.Replace(replace.ToString(), replaceWith.ToString());
        }

        public IDataSourceMetaData RootNode => (IDataSourceMetaData) getRootNode();

        public Dictionary<string, string> Properties
        {
            // Parses the connection string of a helper-opened connection into key/value pairs, and
            // that connection is disposed when the getter returns. It returns an empty dictionary
            // if there is no connection or its string is empty.
            get
            {
                using (var conn = OpenConnection)
                {
                    var dict = new Dictionary<string, string>();
                    if (conn == null || string.IsNullOrEmpty(conn.ConnectionString))
                        return dict;
                    // Empty segments from doubled or trailing semicolons are dropped. Segments
                    // without '=' are skipped, and keys and values are not trimmed.
                    var tokens = conn.ConnectionString.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var tok in tokens)
                    {
                        // Splitting at the first '=' keeps any later '=' in the value:
                        // "Server=a;Opt=x=y" gives Server→"a" and Opt→"x=y". A repeated key keeps
                        // its last value.
                        var pos = tok.IndexOf('=');
                        if (pos != -1)
                            dict[tok.Substring(0, pos)] = tok.Substring(pos + 1);
                    }
                    return dict;
                }
            }
        }

        private string makeName()
        {
            // `Next(4096)` yields 0 to 4095, written in lowercase hex without padding, so 255
            // becomes "WR_ff" and 10 becomes "WR_a". Repeats are possible because the suffixes are
            // random.
            return "WR_" + global::System.Convert.ToString(viewRand.Next(4096), 16);
        }

        /// <summary>
        ///     A node in the data source which we are reading meta data from.
        /// </summary>
        protected class AdoNode : AbstractDataSourceNode, IAbstractDataSourceMetaData
        {
            /// <summary>
            /// The root node is built with a null row, and iterator nodes carry the row they were
            /// created for.
            /// </summary>
            public AdoNode(global::net.obteren.datasource.abstract_datasource.IDataSourceResultRow row, AdoDataSource dsp) : base(dsp)
            {
                resultRow = row;
            }

            /// <summary>
            /// Decides whether an if-tag's condition holds. Mode 2 queries are evaluated as boolean
            /// macros, and other queries are parsed and run, with the result reduced to true or
            /// false. Every error is rewrapped as a `DataSourceException` with tag details
            /// attached, and the parsed query is always closed.
            /// </summary>
            protected override bool _isIf(BaseTag tag, global::net.obteren.datasource.DataSourceNode[] stack,
                IMacroState macroState)
            {
                var queryResultType = tag.getAttribute("type");
                ParsedQuery pquery = null;
                try
                {
                    try
                    {
                        // A tag with notEmpty="true" skips all of the logic below and uses the
                        // base class test.
                        if (tag.getAttribute("notEmpty") == "true")
                            return base._isIf(tag, stack, macroState);
                        var queryMode = getQueryMode(tag.getNode(), tag);
                        // Mode 1 is turned into 0 before the query is cleaned, so the cleaning and
                        // parsing below run in mode 0.
                        if (queryMode == 1)
                            // If we get here, it is a static meta data thingie.
                            queryMode = 0;
                        var query = BaseTag.cleanQuery(tag.getNode(), queryMode);
                        if (queryMode == 2)
                            return MacroEvaluator.evaluateBoolean("=" + query, null,
                                this, stack, java.util.Locale.getDefault(), macroState, getDataSourceProvider().getProperties());

                        if (queryMode == 1)
                            return MacroEvaluator.evaluateBoolean("'" + query, null,
                                this, stack, java.util.Locale.getDefault(), macroState, getDataSourceProvider().getProperties());

                        pquery = parse(query, stack, queryMode, 1, tag.getAttribute("type"),
                            false);

                        object val = null;
                        // A null parse result leaves `val` null, which leads to the false return
                        // below.
                        if (pquery != null)
                            val = pquery.getResult(false);

                        var rs = val as IDataSourceResultSet;
                        // A result set with at least one row counts as true whatever the row
                        // holds, so a single row containing 0 or false still passes.
                        if (rs != null && rs.getFirst() != null)
                            // don't care what value if columns exist, we are returning if is not empty.
                            return true;
                        // Otherwise the value is reduced to a single value according to the tag's
                        // type attribute. Null means false, and a boolean is returned as it is.
                        val = drillDownToVal(val, queryResultType);

                        if (val == null)
                            return false;
                        if (val is bool)
                            return (bool) val;

                        if (tag.getAttribute("notEmpty") != "true")
                        {
                            Trap.trap();
                            // When the first parameter's mode shows the index ran past the end of
                            // the data, the result is false. Any other non-null, non-boolean value
                            // counts as true.
                            if (((VarResults) pquery.getParameters().get(0)).getMode() ==
                                VarResults.VarResultsMode.INDEX_PAST_END)
                                // last row. no more processing.
                                return false;

                            return true;
                        }

                        if (!((AdoDataSource) abstractDataSource).getQueryHelper().isValidSet(val))
                        {
                            Trap.trap();
                            return false;
                        }
                        Trap.trap();
                        return val != null && val.ToString().length() != 0;
                    }
                    catch (Throwable exc)
                    {
                        throw new DataSourceException("Error on tag: " + tag.safeToText(),
                            tag.safeToText(), exc, 1);
                    }
                }
                catch (DataSourceException dse)
                {
                    // The tag and stack details are recorded on the exception before it is
                    // rethrown, including for the `DataSourceException`s created just above.
                    abstractDataSource.SetDseProps(dse, tag, stack);
                    throw dse;
                }
                finally
                {
                    // This runs on every return path, including the early true and false returns,
                    // so the parsed query is always closed.
                    pquery?.close();
                }
            }

            /**
             * @see abstract_datasource.AbstractDataSourceNode#makeDataSourceIterator(BaseTag,DataSourceNode[],IDataSourceResultSet,DataSourceNode[])
             */
            protected override global::net.obteren.datasource.DataSourceIterator makeDataSourceIterator(
                ForEachTag tag, global::net.obteren.datasource.DataSourceNode[] stack,
                global::net.obteren.datasource.abstract_datasource.IDataSourceResultSet data)
            {
                // The result set must be an `IDataSourceDotNetResultSet`; any other kind fails the
                // cast with an `InvalidCastException`.
                return new AdoIterator(tag, stack, (IDataSourceDotNetResultSet)data, (AdoDataSource) abstractDataSource);
            }

            /// <summary>
            /// Rewrites the column list after the last "order by" so every column gets the filter's
            /// direction. Any existing asc/desc/ascending/descending suffix is removed from each
            /// column first. For example, "select a from t order by x desc, y" with a descending
            /// sort becomes "select a from t order by  x desc, y desc". The builder is left
            /// unchanged when no sort is requested, no "order by" is found, or no columns follow
            /// it.
            /// </summary>
            private static void ChangeSort(StringBuilder subStr, FilterBase sv)
            {
                if (sv.Sort == FilterBase.SORT_ORDER.ORDER_NONE)
                    return;
                var match = regexOrderBy.Matches(subStr.ToString());
                if (match.Count == 0)
                {
                    TRAP.trap();
                    return;
                }

                // The last match is used, so an "order by" inside an earlier subquery is left
                // alone.
                var m = match[match.Count - 1];
                if (!m.Success)
                {
                    TRAP.trap();
                    return;
                }
                // Everything after the match up to the end is split on commas. Any text after the
                // sort list, such as a limit clause, is therefore treated as part of the last
                // column.
                var columns = subStr.ToString().Substring(m.Index + m.Length).Split(new[] {','},
                    StringSplitOptions.RemoveEmptyEntries);
                if (columns.Length == 0)
                {
                    TRAP.trap();
                    return;
                }
                for (var i = 0; i < columns.Length; i++)
                {
                    columns[i] = columns[i].Trim();
                    var offset = columns[i].ToLower();
                    // can only be one of the 4.
                    if (offset.EndsWith(" desc"))
                        columns[i] = columns[i].Substring(0, columns[i].Length - 5).Trim();
                    else if (offset.EndsWith(" asc"))
                    {
                        TRAP.trap();
                        columns[i] = columns[i].Substring(0, columns[i].Length - 4).Trim();
                    }
                    else if (offset.EndsWith(" descending"))
                    {
                        TRAP.trap();
                        columns[i] = columns[i].Substring(0, columns[i].Length - 11).Trim();
                    }
                    else if (offset.EndsWith(" ascending"))
                    {
                        TRAP.trap();
                        columns[i] = columns[i].Substring(0, columns[i].Length - 10).Trim();
                    }
                }

                // we've got the fields in the order by. nuke them.
                subStr.Remove(m.Index + m.Length, subStr.Length - (m.Index + m.Length));
                var order = sv.Sort == FilterBase.SORT_ORDER.ORDER_DESCENDING ? "desc" : "asc";
                // add in new order by.
                foreach (var field in columns)
                    subStr.Append($" {field.Trim()} {order},");
                subStr.Remove(subStr.Length - 1, 1);
            }

            public override bool isSelect(string select, bool textIsNode)
            {
                return global::net.obteren.util.StringUtils.isSqlSelect(select);
            }

            /// <summary>
            /// Maps a type name to a `DbType`, ignoring case and any namespace before the last '.'.
            /// For example, "System.Int32" becomes "int32" and maps to Int32. Float, real and
            /// single all map to Double.
            /// </summary>
            private static DbType guessDataType(string typ)
            {
                var lti = typ.ToLower();
                var i = lti.LastIndexOf('.');
                if (i != -1)
                    lti = lti.Substring(i + 1);
                switch (lti)
                {
                    case "boolean":
                    case "bit":
                        return DbType.Boolean;
                    case "byte":
                        return DbType.Byte;
                    case "int16":
                    case "smallint":
                        return DbType.Int16;
                    case "integer":
                    case "int32":
                    case "int":
                        return DbType.Int32;
                    case "int64":
                    case "long":
                        return DbType.Int64;
                    case "uint16":
                        return DbType.UInt16;
                    case "uint32":
                        return DbType.UInt32;
                    case "uint64":
                        return DbType.UInt64;
                    case "float":
                    case "real":
                    case "single":
                    case "double":
                        return DbType.Double;
                    case "string":
                    case "varchar":
                    case "char":
                    case "nchar":
                    case "text":
                    case "ntext":
                    case "nvarchar":
                        return DbType.String;
                    case "number":
                    case "decimal":
                    case "money":
                    case "numeric":
                        return DbType.Decimal;
                    case "byte[]":
                    case "binary":
                    case "blob":
                    case "image":
                        return DbType.Binary;
                    case "datetime":
                    case "date":
                    case "timestamp":
                        return DbType.DateTime;
                    case "guid":
                        return DbType.Object;
                    default:
                        DbType f;
                        try
                        {
                            // Unknown names are parsed against `DbType` from the original,
                            // unstripped text and are case-sensitive, so "AnsiString" works but
                            // "ansistring" falls back to `Object`.
                            f = (DbType) Enum.Parse(typeof(DbType), typ);
                        }
                        catch (Throwable)
                        {
                            TRAP.trap();
                            f = DbType.Object;
                        }
                        return f;
                }
            }

            /**
	* This messy mess attempts to statically evaluate the query to figure out if this is a mode 1 or mode 2 query.
	* @param query query
	* @param tag tag
	* @return mode
	*/
            public override int getQueryMode(string query, BaseTag tag)
            {
                return ((AdoDataSource) abstractDataSource).getActualQueryMode(query, tag);
            }

            public IList<MetaDataElement> GetMetaData(BaseTag tag, int index,
                IList<global::net.obteren.datasource.DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
            }

            public object GetForEach(ForEachTag tag, IList<global::net.obteren.datasource.DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
            }

            public object GetQuery(BaseTag tag, IList<global::net.obteren.datasource.DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
            }

            public string GetSet(SetTag tag, IList<global::net.obteren.datasource.DataSourceNode> stack,
                java.util.Locale locale)
            {
                return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
            }

            public string AdjustSelect(string select, IList<global::net.obteren.datasource.DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
            }

            /// <summary>
            /// Returns the query unchanged unless the helper is an `AdoQueryHelper` whose vendor
            /// has a syntax converter and the query starts with "select " (ignoring case) without
            /// already containing "top " (case-sensitive). Otherwise " top N" is appended and the
            /// vendor converter rewrites it. For example, ("select a from t", 5) is passed on as
            /// "select a from t top 5".
            /// </summary>
            public string TopNSelect(string query, int num)
            {
                if (!(abstractDataSource.getQueryHelper() is AdoQueryHelper qh) || qh.Vendor.Syntax == null)
                    return query;
                if (!query.ToLower().StartsWith("select ") || query.Contains("top "))
                    return query;
                return qh.Vendor.Syntax.ConvertSelect(query + $" top {num}");
            }

            public IList<MetaDataElement> GetMetaDataHelper(string select, string varName,
                IEnumerable<global::net.obteren.datasource.DataSourceNode> stack, string tagType, int tagXmlType)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaDataHelper(this, select, varName, stack, tagType,
                    tagXmlType);
            }

            /// <summary>
            /// Forwards to the owning data source so node-level errors get the same tag and stack
            /// details.
            /// </summary>
            public void SetDseProps(global::net.obteren.env.DataSourceException dse, BaseTag tag,
                global::net.obteren.datasource.DataSourceNode[] stack)
            {
                abstractDataSource.SetDseProps(dse, tag, stack);
            }


            /// <summary>
            ///     Iterate through a result set.
            /// </summary>
            protected class AdoIterator : AbstractDataSourceIterator
            {
                public AdoIterator(ForEachTag tag, global::net.obteren.datasource.DataSourceNode[] stack,
                    IDataSourceDotNetResultSet resultSet, AdoDataSource dsp) : base(dsp, tag, stack, resultSet)
                {
                }

                /// <summary>
                /// Advances by one step. The count goes up by 1 and the index by the step size,
                /// then one row is read per step into the node slots. For example, with a step of 3
                /// the iterator reads three rows into slots 0 to 2 and returns slot 0.
                /// </summary>
                public override object next()
                {
                    setCount(getCount() + 1);
                    setIndex(getIndex() + getStep());
                    for (var i = 0; i < getStep(); i++)
                    {
                        IDataSourceResultRow val = null;
                        // A row is read from the full iterator for every slot, even when the slot
                        // is then set to null.
                        val = (IDataSourceResultRow) fullResultsIterator.next();
                        // A slot is null when the node iterator reports no more items or the row
                        // is null; otherwise it gets a new node wrapping that row.
                        if (!getItNodes().hasNext() || val == null)
                            getNodes()[i] = null;
                        else
                            getNodes()[i] = new AdoNode(val, (AdoDataSource) abstractDataSource);
                    }

                    return getNodes()[0];
                }
            }
        }
    }
}
