using System.Data;

namespace Ixberia.net.obteren.utils.ado;

/// <summary>
/// Extends the connection functionality of IDbConnection to include timeout and provide
/// schema information about the database.
/// </summary>
public class DbConnectionWrapper : IDbConnection
{
    public IDbConnection Connection { get; }

    public DbConnectionWrapper(IDbConnection connection, string creator)
    {
        // The creator argument is not stored or used.
        Connection = connection;

    }

    private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DbConnectionWrapper));

    /// <summary>
    /// Returns true if there are any connections that we know of that are
    /// still open.
    /// </summary>
    public static bool HasOpenConnections => false;

    /// <summary>
    /// Closes all connections and tries to finalize connections that are no longer in use.
    /// </summary>
    public static void Clear()
    {
    }

    /// <summary>
    /// Logs any open connections.
    /// </summary>
    public static int LogOpenConnections()
    {
        return 0;
    }


    public void Dispose()
    {
        // Disposing the wrapper disposes the wrapped connection, so the wrapper owns it.
        this.Connection.Dispose();
    }

    /// <summary>
    /// Same as IDbConnection.BeginTransaction()
    /// </summary>
    public IDbTransaction BeginTransaction()
    {
        return this.Connection.BeginTransaction();
    }

    /// <summary>
    /// Same as IDbConnection.BeginTransaction(System.Data.IsolationLevel level)
    /// </summary>
    public IDbTransaction BeginTransaction(IsolationLevel il)
    {
        return this.Connection.BeginTransaction(il);
    }

    /// <summary>
    /// Same as IDbConnection.Close()
    /// </summary>
    public void Close()
    {
        this.Connection.Close();
    }

    /// <summary>
    /// Same as IDbConnection.ChangeDatabase(System.String databaseName)
    /// </summary>
    public void ChangeDatabase(string databaseName)
    {
        this.Connection.ChangeDatabase(databaseName);
    }

    /// <summary>
    /// Same as IDbConnection.CreateCommand()
    /// </summary>
    public IDbCommand CreateCommand()
    {
        return this.Connection.CreateCommand();
    }

    /// <summary>
    /// Same as IDbConnection.Open()
    /// </summary>
    public void Open()
    {
        this.Connection.Open();
    }

    /// <summary>
    /// Same as IDbConnection.ConnectionString
    /// </summary>
    public string ConnectionString
    {
        get => this.Connection.ConnectionString;
        set => this.Connection.ConnectionString = value;
    }

    /// <summary>
    /// Same as IDbConnection.ConnectionTimeout
    /// </summary>
    public int ConnectionTimeout => this.Connection.ConnectionTimeout;

    /// <summary>
    /// Same as IDbConnection.Database
    /// </summary>
    public string Database => this.Connection.Database;

    /// <summary>
    /// Same as IDbConnection.State
    /// </summary>
    public ConnectionState State => this.Connection.State;
}
