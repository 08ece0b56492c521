using System;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using WindwardPlatform.net.windward.config;
using WindwardPlatform.net.windward.data;
using log4net;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.ODBC
{
  /// <summary>
  /// A database.
  /// </summary>
  public class WrOdbcDatabase : IWrDatabase, IComparable
  {
    private static readonly ILog log = LogManager.GetLogger(typeof(WrOdbcDatabase));

    /// <summary>
    /// Generic ODBC driver provider factory object.
    /// </summary>
    private readonly DbProviderFactory provider;

    private readonly String odbcProvider;
    private readonly String server;
    private readonly String database;

    /// <summary>
    /// Syntax for this driver.
    /// </summary>
    protected net.obteren.utils.ado.WrSyntax syntax;

    private WrTable[] tables = null;
    private WrView[] views = null;
    private WrStoredProcedure[] procedures = null;

    /// <summary>
    /// Create this object.
    /// </summary>
    /// <param name="provider">Generic ODBC driver provider factory object.</param>
    /// <param name="odbcProvider">Name of this ODBC provider.</param>
    /// <param name="server">Server for this database.</param>
    /// <param name="database">The name of the database.</param>
    public WrOdbcDatabase(DbProviderFactory provider, String odbcProvider, String server, String database)
    {
      this.provider = provider;
      this.odbcProvider = odbcProvider;
      this.server = server;
      this.database = database;
      syntax = WrOdbcVendor.CalcSyntax(provider, odbcProvider);
    }

    /// <summary>
    /// True if LoadMetadata() has been called, false if not.
    /// </summary>
    public Boolean MetadataLoaded
    {
      get
      {
        // Tables is assigned first in LoadMetadata, so this becomes true as soon as table loading
        // succeeds, even if later steps are still running.
        return (tables != null);
      }
    }

    /// <summary>
    /// Name of this database.
    /// </summary>
    public string Name
    {
      get
      {
        return database;
      }
    }

    /// <summary>
    /// Name of the default schema for this database (null/empty if no default or schemas not supported).
    /// </summary>
    public String DefaultSchema
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// All data objects (tables or user-defined functions) that return a table or view in all schemas
    /// in this database.
    /// </summary>
    public WrTable[] Tables
    {
      get
      {
        return tables;
      }
    }

    /// <summary>
    /// All views in all schemas in order.
    /// </summary>
    public WrView[] Views
    {
      get
      {
        return views;
      }
    }

    /// <summary>
    /// All stored procedures in all schemas in order.
    /// </summary>
    public WrStoredProcedure[] StoredProcedures
    {
      get
      {
        return procedures;
      }
    }

    /// <summary>
    /// Populate the metadata (tables, views and impliedTables).
    /// </summary>
    /// <param name="credentials">Server credentials to use.</param>
    /// <param name="owner">The objects to load (user, system or both).</param>
    /// <param name="status">A callback to provide info on the object being loaded.</param>
    public void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
    {
      LoadMetadata(GetCommandLine(credentials), owner, status);
    }

    /// <summary>
    /// Populate the metadata (tables, views and impliedTables).
    /// </summary>
    /// <param name="connStr">Connection string to use.</param>
    /// <param name="owner">The objects to load (user, system or both).</param>
    /// <param name="status">A callback to provide info on the object being loaded.</param>
    public void LoadMetadata(String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
    {
      if (status != null)
        status(WrDatabase.TYPE.START, database);
      // Tables are loaded first, then each one is rebuilt with its columns. Tables whose column
      // query returns nothing, including those whose query failed, are dropped.
      tables = GetTables(connStr, owner, status);

      {
        List<WrTable> lstTables = new List<WrTable>();
        foreach (WrTable table in tables)
        {
          WrColumn[] columns = GetColumns(table, connStr, status);
          if (columns.Length > 0)
            lstTables.Add(new WrTable(table.Schema, table.Name, table.Description, table.IsSystem, columns));
        }
        tables = lstTables.ToArray();
      }

      views = GetViews(connStr, owner, status);

      {
        List<WrView> lstViews = new List<WrView>();
        foreach (WrView view in views)
        {
          WrColumn[] columns = GetColumns(view, connStr, status);
          if (columns.Length > 0)
            lstViews.Add(new WrView(view.Schema, view.Name, view.Description, view.IsSystem, columns));
        }
        views = lstViews.ToArray();
      }
      
        // Procedure loading swallows its own errors and returns an empty array. Table and view
        // errors propagate to the caller.
        procedures = GetStoredProcedures(connStr, owner, status);
    }

    /// <summary>
    /// Get all the available tables.
    /// </summary>
    /// <param name="connectionString">connection string to use.</param>
    /// <param name="owner">The objects to load (user, system or both).</param>
    /// <param name="status">Call to send loading updates.</param>
    /// <returns></returns>
    private WrTable[] GetTables(String connectionString, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
    {
      try
      {
        if (status != null)
          status(WrDatabase.TYPE.TABLES, null);
        List<WrTable> lst = new List<WrTable>();
        using (DbConnection conn = provider.CreateConnection())
        {
          conn.ConnectionString = connectionString;
          conn.Open();

          DataTable schemaTable = conn.GetSchema("tables");
          int typeOrdinal = schemaTable.Columns.IndexOf("TABLE_TYPE");
          int ownerNameOrdinal = schemaTable.Columns.IndexOf("TABLE_SCHEM");
          // Drivers name the schema column differently, so TABLE_SCHEM is tried first, then
          // TABLE_OWNER, and -1 means no schema column.
          if (ownerNameOrdinal == -1)
            ownerNameOrdinal = schemaTable.Columns.IndexOf("TABLE_OWNER");
          int nameOrdinal = schemaTable.Columns.IndexOf("TABLE_NAME");
          int commentOrdinal = schemaTable.Columns.IndexOf("REMARKS");

          foreach (DataRow row in schemaTable.Rows)
          {
            if (row.IsNull(nameOrdinal))
            {
              Trap.trap();
              continue;
            }
            String tableName = (String)row[nameOrdinal];
            if (status != null)
              status(WrDatabase.TYPE.TABLE, tableName);

            String ownerName = (ownerNameOrdinal == -1 || row.IsNull(ownerNameOrdinal) ? null : row[ownerNameOrdinal] as String);
            AdjustSchemaName(ref ownerName, ref tableName);
            // A null TABLE_TYPE throws here. Only "TABLE" and "SYSTEM TABLE" rows are kept; all
            // others are skipped.
            String type = ((String)row[typeOrdinal]).ToUpper();
            if ((type == "TABLE" && ((owner & WrVendor.ELEM_OWNER.USER) != 0))
             || (type == "SYSTEM TABLE" && ((owner & WrVendor.ELEM_OWNER.SYSTEM) != 0)))
            {
              String comment = ((owner & WrVendor.ELEM_OWNER.DESCRIPTIONS) == 0 || row.IsNull(commentOrdinal) ? "" : (String)row[commentOrdinal]);
              // Text is cut at the first embedded NUL. A NUL at position 0 is left in place.
              int ch = comment.IndexOf('\0');
              if (ch > 0)
                comment = comment.Substring(0, ch);
              lst.Add(new WrTable(ownerName, tableName, comment, false, null));
            }
          }
        }
        
        lst.Sort();
        return lst.ToArray();
      }
      catch (Exception exp)
      {
        log.Warn(String.Format("GetTables({0}, {1})", StringUtils.ScrubPassword(connectionString), owner), exp);
        throw;
      }
    }

    /// <summary>
    /// Certain schemas yield tables in the form SCHEM.TABLE instead of in
    /// separate fields.  This finds those and reassigns the fields correctly.
    /// </summary>
    /// <param name="schemaName"></param>
    /// <param name="tableName"></param>
    private static void AdjustSchemaName(ref String schemaName, ref String tableName)
    {
      if (String.IsNullOrEmpty(tableName) || !tableName.Contains("."))
        return;

      Trap.trap();
      int index = tableName.IndexOf('.');
      String schem = tableName.Substring(0, index);
      // The prefix is moved into the schema only if there is no schema yet or the prefix matches
      // it ignoring case. For example, "dbo.Orders" with schema "DBO" becomes schema "dbo" and
      // name "Orders".
      if (String.IsNullOrEmpty(schemaName) || schem.ToLower() == schemaName.ToLower())
      {
        Trap.trap();
        schemaName = schem;
        tableName = tableName.Substring(index + 1);
      }
      else
        Trap.trap();
    }

    /// <summary>
    /// Get all the available views.
    /// </summary>
    /// <param name="connectionString">connection string to use.</param>
    /// <param name="owner">The objects to load (user, system or both).</param>
    /// <param name="status">Call to send loading updates.</param>
    /// <returns></returns>
    private WrView[] GetViews(String connectionString, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
    {
      try
      {
        if (status != null)
          status(WrDatabase.TYPE.VIEWS, null);
        List<WrView> lst = new List<WrView>();
        using (DbConnection conn = provider.CreateConnection())
        {
          conn.ConnectionString = connectionString;
          conn.Open();

          DataTable schemaTable = conn.GetSchema("views");
          int typeOrdinal = schemaTable.Columns.IndexOf("TABLE_TYPE");
          int ownerNameOrdinal = schemaTable.Columns.IndexOf("TABLE_SCHEM");
          if (ownerNameOrdinal == -1)
            ownerNameOrdinal = schemaTable.Columns.IndexOf("TABLE_OWNER");
          int nameOrdinal = schemaTable.Columns.IndexOf("TABLE_NAME");
          int commentOrdinal = schemaTable.Columns.IndexOf("REMARKS");

          foreach (DataRow row in schemaTable.Rows)
          {
            if (row.IsNull(nameOrdinal))
            {
              Trap.trap();
              continue;
            }
            String viewName = (String)row[nameOrdinal];
            if (status != null)
              status(WrDatabase.TYPE.VIEW, viewName);
            String type = row[typeOrdinal] as String;
            String ownerName = (ownerNameOrdinal == -1  || row.IsNull(ownerNameOrdinal) ? null : row[ownerNameOrdinal] as String);
            AdjustSchemaName(ref ownerName, ref viewName);
            if (type != null && type.ToUpper() == "VIEW")
            {
              // Views in INFORMATION_SCHEMA or SYS count as system views.
              Boolean sysView = (ownerName != null && (ownerName.ToUpper() == "INFORMATION_SCHEMA" || ownerName.ToUpper() == "SYS"));
              if ((!sysView && ((owner & WrVendor.ELEM_OWNER.USER) != 0))
               || (sysView && ((owner & WrVendor.ELEM_OWNER.SYSTEM) != 0)))
              {
                String comment = ((owner & WrVendor.ELEM_OWNER.DESCRIPTIONS) == 0 || row.IsNull(commentOrdinal) ? "" : (String)row[commentOrdinal]);
                int ch = comment.IndexOf('\0');
                if (ch > 0)
                  comment = comment.Substring(0, ch);
                lst.Add(new WrView(ownerName, viewName, comment, false, null));
              }
            }
          }
        }
        
        lst.Sort();
        return lst.ToArray();
      }
      catch (Exception exp)
      {
        log.Warn(String.Format("GetViews({0}, {1})", StringUtils.ScrubPassword(connectionString), owner), exp);
        throw;
      }
    }
    
    private WrColumn[] GetColumns(WrBaseTable table, String connStr, WrDatabase.LoadStatus status)
    {
      try
      {
        List<WrColumn> lst = new List<WrColumn>();
        using (DbConnection conn = provider.CreateConnection())
        {
          conn.ConnectionString = connStr;
          conn.Open();

          // The restrictions are catalog, schema and name. A null catalog leaves it unrestricted.
          String[] restrictions = new String[] { null, table.Schema, table.Name};
          DataTable schemaTable = conn.GetSchema("columns", restrictions);
          int commentOrdinal = schemaTable.Columns.IndexOf("REMARKS");
          int colNameOrdinal = schemaTable.Columns.IndexOf("COLUMN_NAME");
          int colTypeOrdinal = schemaTable.Columns.IndexOf("TYPE_NAME");

          foreach (DataRow row in schemaTable.Rows)
          {
            DbType dbType;
            if (row.IsNull(colTypeOrdinal))
              dbType = DbType.Object;
            else
            {
              String colType = (String)row[colTypeOrdinal];
              // Only the first word of the type name is kept. For example, "int identity" becomes
              // "int".
              int ind = colType.IndexOf(' ');
              if (ind > 0)
                colType = colType.Substring(0, ind);
              dbType = ConvertFromRawType(colType);
            }

            String comment = (row.IsNull(commentOrdinal) ? "" : (String)row[commentOrdinal]);
            int ch = comment.IndexOf('\0');
            if (ch > 0)
              comment = comment.Substring(0, ch);

            lst.Add(new WrColumn((String)row[colNameOrdinal], comment, dbType));
            if (status != null)
              status(WrDatabase.TYPE.TABLE_COLUMN, String.Format("{0}.{1}", table.FullName, row[colNameOrdinal]));
          }

        }

        return lst.ToArray();
      }
      catch (Exception exp)
      {
        log.Warn("GetColumns(" + table.FullName + ", " + StringUtils.ScrubPassword(connStr) + ")", exp);
        // Failures are logged and an empty array is returned, which makes LoadMetadata drop that
        // object.
        return new WrColumn[0];
      }
    }

    /// <summary>
    /// This shared cache is filled lazily, and the first lookup for a name fixes its result for
    /// every instance. Unknown and failing names are stored as Object.
    /// </summary>
    private static readonly Hashtable types = new Hashtable();

    static WrOdbcDatabase()
    {
      // custom types.
      types.Add("counter", DbType.Int32);
      types.Add("currency", DbType.Currency);
      types.Add("float", DbType.Single);
      types.Add("integer", DbType.Int32);
      types.Add("longbinary", DbType.Binary);
      types.Add("longchar", DbType.String);
      types.Add("money", DbType.Currency);
    }

    /// <summary>
    /// Convert a raw data type to a DbType value.
    /// </summary>
    internal DbType ConvertFromRawType(String name)
    {
      if (String.IsNullOrEmpty(name))
        return DbType.Object;
      // Lookup is case-insensitive, and keys are stored in lowercase.
      String nameLower = name.ToLower();
      if (types.Contains(nameLower))
        return (DbType)types[nameLower];

      try
      {
        DbType t = DataUtils.ConvertFromOdbcType(provider, name);
        types.Add(nameLower, t);
        return t;
      }
      catch (Exception)
      {
        types.Add(nameLower, DbType.Object);
        return DbType.Object;
      }
    }

    /// <summary>
    /// Get all the available stored procedures.
    /// </summary>
    /// <param name="connStr">connection string to use.</param>
    /// <param name="owner">The objects to load (user, system or both).</param>
    /// <param name="status">Call to send loading updates.</param>
    /// <returns></returns>
    private WrStoredProcedure[] GetStoredProcedures(String connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status)
    {
      if (status != null)
        status(WrDatabase.TYPE.PROCEDURES, null);

      try
      {
        ArrayList lst = new ArrayList();
        using (DbConnection conn = provider.CreateConnection())
        {
          conn.ConnectionString = connStr;
          conn.Open();

          DataTable procedureTable = conn.GetSchema("procedures");
          int schemaOrdinal = procedureTable.Columns.IndexOf("PROCEDURE_SCHEM");
          int nameOrdinal = procedureTable.Columns.IndexOf("PROCEDURE_NAME");

          foreach (DataRow row in procedureTable.Rows)
          {
            String name = row[nameOrdinal] as String;
            if (name == null)
              continue;

            // A name suffix that starts with ';' is stripped, for example "GetOrders;1" becomes
            // "GetOrders".
            if (name.IndexOf(';') != -1)
              name = name.Substring(0, name.IndexOf(';'));
            if (status != null)
              status(WrDatabase.TYPE.PROCEDURE, name);
            String schema = (row.IsNull(schemaOrdinal) ? null : row[schemaOrdinal] as String);
            // Procedures named with "dt_", or in INFORMATION_SCHEMA or SYS, count as system
            // procedures.
            Boolean sysView = (schema != null && (schema.ToUpper() == "INFORMATION_SCHEMA" || schema.ToUpper() == "SYS"))
                            || name.StartsWith("dt_");
            if ((!sysView && ((owner & WrVendor.ELEM_OWNER.USER) != 0))
             || (sysView && ((owner & WrVendor.ELEM_OWNER.SYSTEM) != 0)))
            {
              AdjustSchemaName(ref schema, ref name);
              List<WrProcParam> xParams = new List<WrProcParam>();
              try
              {
                // Parameters are looked up by name only, without the schema.
                DataTable paramTable = conn.GetSchema("ProcedureParameters", new String[] { null, null, name });
                DataColumn paramNameOrdinal = paramTable.Columns["COLUMN_NAME"];
                DataColumn paramTypeOrdinal = paramTable.Columns["COLUMN_TYPE"];
                DataColumn typeNameOrdinal = paramTable.Columns["TYPE_NAME"];
                DataColumn paramSizeOrdinal = paramTable.Columns["COLUMN_SIZE"];

                foreach (DataRow param in paramTable.Rows)
                {
                  ParameterDirection parameterDirection;
                  // The direction is mapped from the numeric parameter type, and unknown codes
                  // fall back to InputOutput.
                  switch (int.Parse(param[paramTypeOrdinal].ToString()))
                  {
                    case 1: /* procParamTypeIn */
                      parameterDirection = ParameterDirection.Input;
                      break;
                    case 2: /* procParamTypeInOut */
                      parameterDirection = ParameterDirection.InputOutput;
                      break;
                    case 3: /* procParamTypeOut */
                    case 4: /* procParamTypeResult */
                      parameterDirection = ParameterDirection.Output;
                      break;
                    case 5: /* procParamTypeReturn */
                      parameterDirection = ParameterDirection.ReturnValue;
                      break;
                    default:
                      parameterDirection = ParameterDirection.InputOutput;
                      break;
                  }
                  int size = (param.IsNull(paramSizeOrdinal) ? 0 : int.Parse(param[paramSizeOrdinal].ToString()));
                  xParams.Add(new WrProcParam(param[paramNameOrdinal].ToString(), ConvertFromRawType(param[typeNameOrdinal].ToString()), size, false, parameterDirection));
                }
              }
              catch (Exception exp)
              {
                // A failure while reading parameters keeps the procedure with the parameters
                // collected so far.
                log.Warn("GetParameters(" + name + ", " + StringUtils.ScrubPassword(connStr) + ")", exp);
              }

              lst.Add(new WrStoredProcedure(schema, name, "", false, xParams.ToArray()));
            }
          }

        }
        lst.Sort();
        return (WrStoredProcedure[])lst.ToArray(typeof(WrStoredProcedure));
      }
      catch (Exception exp)
      {
        log.Warn(String.Format("GetStoredProcedures({0}, {1})", StringUtils.ScrubPassword(connStr), owner), exp);
        return new WrStoredProcedure[0];
      }
    }

    /// <summary>
    /// Return our command line.
    /// </summary>
    /// <param name="credentials">Login credentials</param>
    /// <returns></returns>
    private String GetCommandLine(WrCredentials credentials)
    {
      // The password is included unmasked because this string is used to open real connections.
      return WrOdbcVendor.ConnectionString(provider, odbcProvider, server, database, credentials, true);
    }

    /// <summary>
    /// Is this the same database as the passed in object?
    /// </summary>
    /// <param name="obj">Database to compare to this database.</param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
      WrOdbcDatabase db = obj as WrOdbcDatabase;
      if (db == null)
        return 1;
      // Databases are ordered by name; any other object sorts before this one.
      return database.CompareTo(db.database);
    }
  }
}
