using env=net.obteren.env;
using utils = net.obteren.utils;
using abstractDs=net.obteren.datasource.abstract_datasource;
using dotNetDs=OblaLor.net.obteren.datasource.abstract_datasource;
using util=net.obteren.util;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Iterator = java.util.Iterator;
using List = java.util.List;
using log4net;
using WindwardPlatform.net.windward.data;


namespace OblaLor.net.obteren.datasource.ado{
    /// <summary>
 /// Executes queries for a given datasource - .NET version
 /// </summary>
    class AdoQueryHelper:dotNetDs.IDataSourceDotNetQueryHelper, abstractDs.IDataSourceQueryHelper{
        /// <summary>
        /// KeyInfo is the default reader behavior passed to every ExecuteQuery call from
        /// getQueryResults; set it before running a query to change how the reader is opened.
        /// </summary>
        public CommandBehavior CommandBehavior { get; set; } = CommandBehavior.KeyInfo;

        /// <summary>
        /// These three are static but assigned in every constructor, so the most recently built
        /// helper's settings apply to all instances and to every AdoResult created afterwards.
        /// </summary>
        private static ILog logFile;
        private static bool closeConnectionsImmediately;
        private static int debugDelaySeconds;

        /// <summary>
        /// String used between each variable in a parameter query. This is database dependent - "@p0" in MS SQL Server, "?" in most other databases.
        /// </summary>
        private readonly String dbParam;

        /// <summary>
        /// The datasource we are a helper for.
        /// </summary>
        private readonly AdoDataSource dsp;

        /// <summary>
        /// The timeout in seconds.
        /// </summary>
        private readonly int timeout;

        /// <summary>
        /// datasource connection (null until first requested). 
        /// </summary>
        private IDbConnection _connection;

        /// <summary>
        /// Never assigned here, so ExecuteQuery logging and the exception subtype lookup receive
        /// whatever value it holds, which is null unless set elsewhere.
        /// </summary>
        private string origSelect;

        /// <summary>
        /// the parameters from the select query calculated in substituteVariables. This cleared on every call to substituteVariables.
        /// </summary>
        private readonly ArrayList parameters = new ArrayList();

        /// <summary>
        /// Create a DataSource to grab items from the datasource using the
        /// source code given.
        /// </summary>
        ///  <param name="dsp">Reference to the DataSourceDotNet class, contains all stuff about this database, like connection string.
        /// Useful so we can create a new connection for another thread.</param>
        /// <param name="_logFile">the log file.</param>
        /// <param name="_closeConnectionsImmediately">Set to  false to close connections in a backround thread. Is mather for .NET pools but not as much for Java.</param>
        /// <param name="_debugDelaySeconds">see parameter lr_debug_delay_seconds</param>
        /// <param name="timeout">Sets the time in seconds to wait while trying to execute a command, before terminating the attempt and generating an error. negative value means leave at default, 0 means no timeout</param>

        public AdoQueryHelper(AdoDataSource dsp, ILog _logFile, bool _closeConnectionsImmediately, int _debugDelaySeconds, int timeout){
            logFile = _logFile;
            this.dsp = dsp;
            closeConnectionsImmediately = _closeConnectionsImmediately;
            debugDelaySeconds = _debugDelaySeconds;
            // Read once at construction; a later vendor change on the datasource does not change
            // the placeholder format this helper writes.
            dbParam = Vendor.ParameterFormat;
            this.timeout = timeout;
        }


        public utils.ado.WrVendor Vendor => dsp.Vendor;

        /// <summary>
        /// Gets a connection to use for this query (different object potentially per thread).
        /// </summary>
        /// <returns>The connection.</returns>
        public IDbConnection OpenConnection{
            get{
                if (_connection == null){
                    _connection = dsp.createConnection();
                    if (logFile.IsDebugEnabled)
                        logFile.Debug(string.Format("Created connection {0}", _connection));
                }
                // The cached connection is reopened whenever it is not Open, including after a
                // broken or closed state, so callers always receive an open connection.
                if (_connection.State != ConnectionState.Open){
                    Ixberia.net.obteren.utils.Trap.trap();
                    _connection.Open();
                }
                return _connection;
            }
        }

        /// <summary>
        /// Close the datasource connection.
        /// Not an error if we do not have a connection.
        /// </summary>
        public void CloseConnection()
        {
            if (_connection == null)
                return;
            _connection.Close();
            _connection.Dispose();
            _connection = null;
            if (logFile.IsDebugEnabled)
                logFile.Debug(string.Format("Closed connection {0}", _connection));
        }

        /// <summary>
        /// Executes the given query against the datasource and returns the results
        /// </summary>
        /// <param name="query">the query text</param>
        /// <returns>A datasource ResultSet containing the results of the datasource query.</returns>
        /// <exception cref="env.DataSourceException">any error running the query against the datasource</exception>
        public dotNetDs.IDataSourceDotNetResultSet getQueryResults(String query, string tagType){
            // Uses the parameter list filled by the most recent substituteVariables call, so that
            // call must come first for the same query.
            return new AdoResultSet(ExecuteQuery(query, parameters, origSelect, CommandBehavior), query);
        }


        /// <summary>
        /// Return an iterator for the query, may be null. For most datasources the result set and the iterator are the same actually.
        /// </summary>
        /// <param name="resultSet">A datasource ResultSet containing the results of the datasource query.</param>
        /// <returns>the iterator (may be null).</returns>
        public Iterator selectNodes(abstractDs.IDataSourceResultSet resultSet)
        {
            return resultSet?.getRowIterator();
        }


        /// <summary>
        /// Run the datasource query passed.
        /// </summary>
        /// <param name="select">The datasource query.</param>
        /// <param name="parameters">The query parameters.</param>
        /// <param name="origSelect">Needed if this is a driver that replaced a DOQ select with a stored procedure.</param>
        /// <param name="cmdBehv">How to close things.</param>
        /// <exception cref="env.DataSourceException">for errors communicating with the datasource or bad queries</exception>
        /// <returns>AdoResult</returns>
        private AdoResult ExecuteQuery(String select, ArrayList parameters, String origSelect, CommandBehavior cmdBehv){
            IDbConnection connection = null;
            try{
                // Each query gets its own new connection rather than the cached OpenConnection,
                // because the reader keeps it busy until AdoResult closes it.
                connection = dsp.createConnection();
                IDbCommand cmd = BuildCommand(select, connection, parameters);
                // Reassigned so an error message reports the rewritten SQL (placeholders or the
                // ODBC call syntax) rather than the template text.
                select = cmd.CommandText;
                if (logFile.IsDebugEnabled){
                    if (parameters.Count == 0)
                        logFile.Debug(string.Format(
                                          "ExecuteQuery({0} => {1})", origSelect,
                                          select));
                    else{
                        var sb = new StringBuilder(string.Format("ExecuteQuery({0} => {1}, ", origSelect,
                                                                 select));
                        foreach (var param in parameters)
                            sb.Append(string.Format("{0}; ", param));
                        // Drops the trailing "; " added after the last parameter; parameters is
                        // non-empty in this branch, so the length is at least 2.
                        sb.Remove(sb.Length - 2, 2);
                        sb.Append(")");
                        logFile.Debug(sb.ToString());
                    }
                }
                DebugPause();
                IDataReader dataReader = cmd.ExecuteReader(cmdBehv);
                var result = new AdoResult(connection, cmd, dataReader, closeConnectionsImmediately, dsp, cmdBehv);
                // Ownership passes to the AdoResult; clearing the local stops the catch block from
                // closing a connection the reader still needs.
                connection = null; // keep connection
                return result;
            } catch (Exception ex){
                if (connection != null){
                    try{
                        connection.Close();
                    } catch (Exception) { }
                }
                // Windward exceptions are rethrown unchanged so they are not wrapped twice;
                // anything else is wrapped with the SQL and subtype.
                if (ex is env.ObterenException)
                    throw;

                throw new env.DataSourceException(ex.Message, select, ex, AdoDataSource.GetDseSubType(origSelect));
            }
        }

        private static void DebugPause()
        {
            // no debugDelaySeconds
        }


        /// <summary>
        /// apply the type and value to the passed parameter
        /// </summary>
        /// <param name="typ"></param>
        /// <param name="param"></param>
        /// <param name="paramValue"></param>
        private void ApplyParameterTypeValue(char typ, IDbDataParameter param, object paramValue)
        {
            // Windward date values are unwrapped to their underlying temporal value before any
            // conversion below.
            global::net.obteren.util.datetime.IxriZa wdt = paramValue as global::net.obteren.util.datetime.IxriZa;
            if (wdt != null)
                paramValue = env.ObterenWrapper.box(wdt.getTemporal());

            // typ is the one-letter prefix from an "exec" argument such as N'12'; a space or
            // unknown letter falls to default and infers the type from the value.
            switch (typ){
            case 'O': // instant object
                param.Value = paramValue;
                return;
            case 'D': // date
                param.DbType = DbType.DateTime;
                param.Value = Convert.ToDateTime(paramValue);
                return;
            case 'N': // number
                // Whole-number values and strings without a '.' go to Int64; e.g. "42" becomes
                // 42L, while "4.2" falls through to Double.
                if (paramValue != null &&
                    (paramValue is long ||
                        paramValue is int ||
                        paramValue is short ||
                        (paramValue is string && ((string) paramValue).IndexOf('.') == -1))){
                    param.DbType = DbType.Int64;
                    param.Value = Convert.ToInt64(paramValue);
                    return;
                }
                // fall thru to double
                param.DbType = DbType.Double;
                if (paramValue != null){
                    param.Value = Convert.ToDouble(paramValue);
                    return;
                }
                // A null value with a known type leaves the DbType set but Value unassigned.
                break;
            case 'S': // string
                param.DbType = DbType.String;
                if (paramValue != null){
                    param.Value = paramValue;
                    return;
                }
                break;
            case 'b': // byte
                param.DbType = DbType.Byte;
                if (paramValue != null){
                    param.Value = Convert.ToByte(paramValue);
                    return;
                }
                break;
            case 's':
                param.DbType = DbType.Int16;
                if (paramValue != null){
                    param.Value = Convert.ToInt16(paramValue);
                    return;
                }
                break;
            case 'i':
                param.DbType = DbType.Int32;
                if (paramValue != null){
                    param.Value = Convert.ToInt32(paramValue);
                    return;
                }
                break;
            case 'l':
                param.DbType = DbType.Int64;
                if (paramValue != null){
                    param.Value = Convert.ToInt64(paramValue);
                    return;
                }
                break;
            case 'f':
                param.DbType = DbType.Single;
                if (paramValue != null){
                    param.Value = Convert.ToSingle(paramValue);
                    return;
                }
                break;
            case 'd':
                param.DbType = DbType.Double;
                if (paramValue != null){
                    param.Value = Convert.ToDouble(paramValue);
                    return;
                }
                break;
            case 'c': // (c)urrency - .NET version
                param.DbType = DbType.Decimal;
                if (paramValue != null){
                    param.Value = Convert.ToDecimal(paramValue);
                    return;
                }
                break;
            case 'o':
                param.DbType = DbType.Boolean;
                if (paramValue != null){
                    param.Value = Convert.ToBoolean(paramValue);
                    return;
                }
                break;
            default:
                if (paramValue != null){
                    if (!(paramValue is string))
                        param.DbType = utils.ado.WrColumn.SystemTypeToDbType(paramValue.GetType());
                    param.Value = paramValue;
                }
                break;
            }
        }

        /// <summary>
        /// build the SQL source and fill in the query.Parameters arraylist with the params for the query.
        /// </summary>
        /// <param name="select"></param>
        /// <param name="connection"></param>
        /// <param name="parameters"></param>
        private IDbCommand BuildCommand(String select, IDbConnection connection, ArrayList parameters){
            IDbCommand cmd = connection.CreateCommand();
            // Only negative timeouts keep the provider default; SQL Server CE commands are skipped
            // because they are excluded from setting CommandTimeout here.
            if (timeout >= 0 && cmd.GetType().FullName != "System.Data.SqlServerCe.SqlCeCommand")
                cmd.CommandTimeout = timeout;
            select = select.Trim();
            // Text starting with "exec " becomes a stored-procedure call; everything else is a
            // text command with placeholders.
            if (select.ToLower().Trim().StartsWith("exec ")){
                // stored procedure (I sure hope...)
                select = select.Substring(4).Trim();
                int pos;
                var name = ExtractName(select, out pos);
                // pos is the index of the space ending the name; the remainder after it is the
                // comma-separated argument list, or empty if only a name was given.
                select = pos < select.Length ? select.Substring(pos + 1).Trim() : string.Empty;
                // break out parameters (must be seperated by commas)
                var lst = new List<string>();
                // need to be careful because we can have strings with ','s in them
                int lstStart = 0;
                char close = '\0';
                // Commas inside single- or double-quoted values do not split arguments; e.g. a,
                // 'x,y', b gives three items. Empty items between consecutive commas are dropped.
                for (int lstPos = 0; lstPos < select.Length; lstPos++){
                    if (select[lstPos] == close)
                        close = '\0';
                    else if (close == '\0' && (select[lstPos] == '\'' || select[lstPos] == '"')){
                        close = select[lstPos];
                        continue;
                    }
                    if (select[lstPos] == ',' && close == '\0'){
                        if (lstPos > lstStart)
                            lst.Add(select.Substring(lstStart, lstPos - lstStart).Trim());
                        lstStart = lstPos + 1;
                    }
                }
                if (select.Length > lstStart)
                    lst.Add(select.Substring(lstStart, select.Length - lstStart).Trim());

                cmd.CommandType = CommandType.StoredProcedure;
                // ODBC needs the escape form "{ call name (?, ?) }" with one ? per named argument,
                // e.g. two name=value pairs give "{ call p (?, ?) }".
                if (!cmd.GetType().Name.Contains("OdbcCommand"))
                    cmd.CommandText = name;
                else{
                    // ODBC stored procedure driver wants {, count ?'s, and deprecates the direction
                    var s = new StringBuilder("{ call " + name + " (");
                    var count = 0;
                    foreach (var lstItem in lst){
                        pos = lstItem.IndexOf('=');
                        if (pos != -1){
                            var paramNm = lstItem.Substring(0, pos).Trim();
                            var paramVal = lstItem.Substring(pos + 1).Trim();
                            if (paramNm.Length == 0 || paramVal.Length == 0)
                                continue;
                            count++;
                        }
                    }
                    for (var placeholder = 0; placeholder < count; placeholder++)
                        s.Append("?, ");
                    if (count > 0)
                        s.Remove(s.Length - 2, 2);
                    s.Append(") }");
                    cmd.CommandText = s.ToString();
                }
                var paramCount = 0;
                foreach (var lstItem in lst){
                    pos = lstItem.IndexOf('=');
                    var paramNm = pos == -1 ? null : lstItem.Substring(0, pos).Trim();
                    // With no '=' pos is -1, so the whole item is the value and the parameter
                    // stays unnamed (positional).
                    var paramVal = lstItem.Substring(pos + 1).Trim();
                    if (paramVal.Length == 0){
                        Ixberia.net.obteren.utils.Trap.trap(); // must have at least a code
                        continue;
                    }
                    var param = cmd.CreateParameter();

                    if (!string.IsNullOrEmpty(paramNm))
                        param.ParameterName = paramNm;
                    // we just ignore the UNICODE flag, because the .NET parameter code always sees if the specified value is a string and works with it
                    char typ = ' ';
                    // A type letter is peeled off when the value is a letter plus the placeholder
                    // (e.g. "N~^|") or a letter before a quoted value (e.g. S'abc').
                    if (paramVal.Length == "~^|".Length + 1 && paramVal.EndsWith("~^|") ||
                        (paramVal.Length >= 4 && paramVal[1] == '\'' && paramVal[paramVal.Length - 1] == '\'')){
                        typ = paramVal[0];
                        paramVal = paramVal.Substring(1).Trim();
                    }
                    if (paramVal[0] == '\'' && paramVal[paramVal.Length - 1] == '\'')
                        paramVal = paramVal.Substring(1, paramVal.Length - 2).Trim();
                    else if (paramVal[0] == '"' && paramVal[paramVal.Length - 1] == '"')
                        paramVal = paramVal.Substring(1, paramVal.Length - 2).Trim();
                    object paramValue = paramVal;
                    // Each bare placeholder consumes the next value from parameters in order, so
                    // placeholders and values must line up one to one.
                    if ((string) paramValue == "~^|")
                        paramValue = parameters[paramCount++];
                    // OUT and RETURN are matched anywhere in the value, so a literal containing
                    // those letters is also treated as a direction marker and sends no value.
                    if (paramVal.Contains("OUT")){
                        if (!paramVal.StartsWith("OUT"))
                            typ = paramVal[0];
                        param.Direction = ParameterDirection.Output;
                        paramValue = null;
                    }
                    if (paramVal.Contains("RETURN")){
                        if (!paramVal.StartsWith("RETURN"))
                            typ = paramVal[0];
                        param.Direction = ParameterDirection.ReturnValue;
                        paramValue = null;
                        // Oracle 8.1.5 type "System.Data.OracleClient.OracleParameter" will not work right if the size is not specifiec. It never declares its parameter and puts a "?" in the code which no Oracle driver will ever accept, so we declare one here.
                        param.Size = 150;
                        if (param.GetType().FullName.ToLower().Contains("oracle"))
                            utils.ado.Oracle.WrOracleParameter.SetTypeAsRefCursor(param);
                    }
                    try{
                        if (paramVal.Equals("NULL"))
                            param.Value = DBNull.Value;
                        else
                            ApplyParameterTypeValue(typ, param, paramValue);
                    } catch (Exception){
                        // was generating an exception, assume something wrong with the paramter type information, so just guess and set it
                        if (paramValue != null){
                            if (!(paramValue is string))
                                param.DbType = utils.ado.WrColumn.SystemTypeToDbType(paramValue.GetType());
                            param.Value = paramValue;
                            if (param.DbType == DbType.String)
                                param.Size = param.Value.ToString().Length;
                        }
                    }

                    cmd.Parameters.Add(param);
                }
                return cmd;
            }
            cmd.CommandType = CommandType.Text;
            // dbParam is a format string taking the parameter number, e.g. "@p{0}" yields @p1,
            // @p2; with none the plain "?" is used for every placeholder.
            var dbParameter = string.IsNullOrEmpty(dbParam) ? "?" : dbParam;
            var sb = new StringBuilder(select);
            var i = 1;
            foreach (var parameter in parameters){
                var item = parameter;
                // Placeholders are replaced left to right, one per parameter; extra parameters
                // beyond the placeholders are ignored.
                var ind = sb.ToString().IndexOf("~^|");
                if (ind == -1)
                    break;
                sb.Remove(ind, "~^|".Length);
                // A Java list is copied into a .NET list so both list kinds expand the same way
                // below.
                if (item is java.util.ArrayList){
                    var values = new List<object>();
                    for (var idx = 0; idx < ((java.util.ArrayList) item).size(); idx++){
                        values.Add(env.ObterenWrapper.box(((java.util.ArrayList) item).get(idx)));
                    }
                    item = values;
                }
                if (!(item is List<object>)){
                    // we get an odd mix of types back; this resolves them all
                    item = ((abstractDs.AbstractDataSourceNode) dsp.getRootNode()).drillDownToVal(item, null);
                    sb.Insert(ind, string.Format(dbParameter, i));
                    setParameter(cmd, i, item);
                    i++;
                } else{
                    var first = true;
                    foreach (var o in (List<object>) item){
                        if (first)
                            first = false;
                        else{
                            sb.Insert(ind, ',');
                            ind++;
                        }
                        var s = string.Format(dbParameter, i);
                        sb.Insert(ind, s);
                        ind += s.Length;
                        setParameter(cmd, i, o);
                        i++;
                    }
                }
            }
            select = sb.ToString();
            cmd.CommandText = select;
            return cmd;
        }


        static string ExtractName(string select, out int pos){
            char close = '\0';
            var sbuf = new StringBuilder();
            for (pos = 0; pos < select.Length && (select[pos] != ' ' || close != '\0'); pos++){
                if (select[pos] == close){
                    close = '\0';
                    continue; // ignore last close
                }
                if (close == '\0' && (select[pos] == '[')){
                    close = ']';
                    continue;
                }
                if (close == '\0' && (select[pos] == '\'' || select[pos] == '"')){
                    close = select[pos];
                    continue;
                }
                sbuf.Append(select[pos]);
            }
            return sbuf.ToString().Trim();
        }

        /// <summary>
        /// Creates a parameter for the given index, converts the object to a type the
        /// provider accepts and adds it to the command.
        /// </summary>
        /// <param name="cmd">sql command to set the parameters in</param>
        /// <param name="varNum">the variable number to set</param>
        /// <param name="item">the object that maps to the data-type we wish to set the cmd to</param>
        void setParameter(IDbCommand cmd, int varNum, Object item){
            var param = cmd.CreateParameter();
            var isOledb = param.GetType().Name == "OleDbParameter";
            if (!isOledb)
                param.ParameterName = string.Format(string.IsNullOrEmpty(dbParam) ? "@p{0}" : dbParam, varNum);
            if (item is global::net.obteren.util.datetime.IxriZa){
                global::net.obteren.util.datetime.IxriZa wdt = (global::net.obteren.util.datetime.IxriZa) item;
                item = env.ObterenWrapper.box(wdt.getTemporal());
            }
            if (item is DateTimeOffset){
                // SQL Server doesn't support time zone offsets; if ZERO offset throw away so we use the ODBC rules (fix for ticket 5717)
                DateTimeOffset dateTimeOffset = (DateTimeOffset) item;
                // Only a zero offset is dropped to a plain DateTime; other offsets are kept.
                if (dateTimeOffset.Offset == TimeSpan.Zero)
                    item = dateTimeOffset.DateTime;
            }
            if (item is DateTime){
                DateTime dateTime = (DateTime) item;
                // A value with midnight time is bound as a Date only; e.g. 2020-01-02 00:00 binds
                // as DbType.Date.
                if (dateTime.TimeOfDay.TotalMilliseconds <= 0){
                    // date only - set the value to just the date (fix 7883)
                    param.Value = dateTime.Date;
                    param.DbType = DbType.Date;
                    cmd.Parameters.Add(param);
                    return;
                }
            }
            if (item == null || item == DBNull.Value){
                param.Value = DBNull.Value;
                cmd.Parameters.Add(param);
                return;
            }
            if (param.GetType().Name.Contains("Odbc") | isOledb){
                // DbType.Boolean not valid for OleDbParameters (fix for ticket 7911)
                object val = item;
                // Longs that fit in 32 bits are narrowed to Int32 for ODBC and OLE DB; larger
                // values stay Int64.
                if (item is long && (Int32.MinValue <= (long) item && (long) item <= Int32.MaxValue))
                    // unlike most all odbc, sqlserver doesnt support bigint so we use int which they love (so can feed in a number parameter as they call it)
                    val = (Int32) (long) val;
                param.DbType = dotNetDs.AbstractDataSourceMetaDataHelper.GetDbType(val.GetType());
                param.Value = val;
                param.Size = DataUtils.GetParamaterSize(param);
                cmd.Parameters.Add(param);
                return;
            }
            var dbType = dotNetDs.AbstractDataSourceMetaDataHelper.GetDbType(item.GetType());
            // Some providers reject certain DbTypes when set; DateTimeOffset falls back to
            // DateTime (dropping the offset), anything else to Object.
            try{
                param.DbType = dbType;
            } catch (Exception){
                // sqlce does not support datetimeoffset, but does support date columns; try that
                // some database's do not know what a DateTimeOffset is, so pass off as a datetime
                if (dbType != DbType.DateTimeOffset)
                    param.DbType = DbType.Object;
                else
                    try{
                        param.DbType = DbType.DateTime;
                        if (item is DateTimeOffset)
                            item = ((DateTimeOffset) item).DateTime;
                    } catch (Exception) {
                        param.DbType = DbType.Object;
                    }
            }

            param.Value = item;
            cmd.Parameters.Add(param);
        }

        /// <summary>
        /// Works with object parameters in a DD query. Replace patterns of SSVID in string with values from list. Also gets new query string and parameter list in vr
        /// </summary>
        /// <param name="queryParts">String array of query parts passed in query.</param>
        /// <param name="toInsert">Params to substitute into queryParts.</param>
        /// <param name="querytext">This DD query shell that contains queryParts.</param>
        /// <param name="paramsList">List of actual VarResults parameters extracted from querytext.</param>
        /// <returns>Query that has been modified to contain substituted parameters.</returns>
        public string substituteVariables(string[] queryParts, object[] toInsert, string querytext, List paramsList)
        {
            // Parameter state is per call; the result returned here must be executed before
            // substituteVariables runs again.
            parameters.Clear();
            for (var i = 0; i < toInsert.Length; i++)
                toInsert[i] = env.ObterenWrapper.box(toInsert[i]);
            var builder = new StringBuilder();
            var firstLiteralSub = false;
            for (var i = 0; i < queryParts.Length; i++)
            {
                abstractDs.VarResults vr = null;
                if (parameters != null && i >= 0 && i < paramsList.size())
                    vr = (abstractDs.VarResults) paramsList.get(i);
                var isLiteralSub = false;
                if (vr != null)
                    isLiteralSub = vr.isLiteralSubstitution();
                var queryPart = queryParts[i];
                // A leading quote is stripped until the first literal substitution, and a trailing
                // quote before a parameter is stripped, since a bound parameter needs no SQL
                // quotes.
                if (queryPart.StartsWith("'") && !firstLiteralSub)
                    queryPart = queryPart.Substring(1);
                if (queryPart.EndsWith("'") && i < queryParts.Length - 1 && !isLiteralSub)
                    queryPart = queryPart.Substring(0, queryPart.Length - 1);
                builder.Append(queryPart);
                // Literal substitutions are pasted into the SQL text as-is instead of being bound
                // as parameters.
                if (isLiteralSub)
                {
                    builder.Append(toInsert[i]);
                    firstLiteralSub = true;
                }
                else if (i < toInsert.Length)
                {
                    parameters.Add(toInsert[i]);
                    builder.Append("~^|");
                }
            }
            return builder.ToString();
        }


        /// <summary>
        /// Return true if the string is a select (or other row returning query) for the datasource.
        /// </summary>
        /// <param name="select">The expression to check</param>
        /// <returns>true if the string is a select (or other row returning query) for the datasource.</returns>
        public bool IsSelect(string select){
            return global::net.obteren.util.StringUtils.isSqlSelect(select);
        }


        /// <summary>
        /// Turns a result set from the datasource into a readable, diagnosable string.
        /// </summary>
        /// <param name="query">the result query.</param>
        /// <returns>the fixed query.</returns>
        public object resultSetToString(string query)
        {
            var sb = new StringBuilder();
            // Each placeholder is shown with the matching parameter value in order; dates use
            // round-trip "o" format and booleans appear as true() or false().
            var pieces = query.Split(new []{"~^|"}, StringSplitOptions.None);
            for (var i = 0; i < pieces.Length; i++)
            {
                sb.Append(pieces[i]);
                if (i >= parameters.Count)
                    continue;
                object o = parameters[i];
                o = env.ObterenWrapper.box(o);
                if (o is DateTime)
                    o = ((DateTime)o).ToString("o");
                if (o is DateTimeOffset)
                    o = ((DateTimeOffset)o).ToString("o");
                if (o is bool)
                    o = o.ToString().ToLower() + "()";
                sb.Append(o);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Convert an object into a string for grouping purposes (has to be parsed later), or null if
        /// this is not a supported type (eg, not .NET).
        /// </summary>
        /// <param name="obj">the object to turn into a string</param>
        /// <returns>the string.</returns>
        public String valueToString(Object obj){
            if (obj == null)
                return null;
            if (obj is string)
                return (string) obj;
            // Nested result sets are unwrapped to their first row; an empty set yields null.
            while (obj is abstractDs.IDataSourceResultSet){
                if (((abstractDs.IDataSourceResultSet) obj).getFirst() == null){
                    env.TRAP.trap();
                    return null;
                }
                obj = ((abstractDs.IDataSourceResultSet) obj).getFirst();
            }
            if (obj is abstractDs.DataSourceResultRow)
                obj = ((abstractDs.DataSourceResultRow) obj).getFieldEx(0, 1, "").getValue();
            if (obj == null || obj is string)
                return (string) obj;
            return obj.ToString();
        }

        abstractDs.IDataSourceResultSet abstractDs.IDataSourceQueryHelper.getQueryResults(string query, string tagType){
            return this.getQueryResults(query, tagType);
        }

        public bool isValidSet(Object value){
            return false;
        }

        public string getValueFromKey(Object o){
            return o?.ToString();
        }

        public bool isValidQuery(string query){
            return global::net.obteren.util.StringUtils.isSqlSelect(query);
        }

        public string fixQuery(string query, abstractDs.IDataSourceResultRow resultRow){
            return query;
        }

    } // end of AdoQueryHelper
}
