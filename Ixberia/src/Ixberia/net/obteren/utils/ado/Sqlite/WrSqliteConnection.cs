using System.CodeDom;
using System.Data.Common;
using System.Threading.Tasks;
using net.obteren.utils.ado;
using net.obteren.utils.ado.Sqlite;

namespace Ixberia.net.obteren.utils.ado.Sqlite;

/// <summary>
/// A connection to a database.
/// </summary>
public class WrSqliteConnection : WrConnection
{
    public WrSqliteConnection(string connStrName) : base(connStrName)
    {
    }

    public WrSqliteConnection(DbProviderFactory provider) : base(provider)
    {
    }

    /// <summary>
    /// Open a connection to a database using the default syntax.
    /// </summary>
    /// <exception cref="net.windward.utils.ado.WrADOException">Thrown if failed.</exception>
    public override void Open()
    {
        // The file is checked before the base class opens it, so a mistyped path fails instead of
        // creating a new empty database.
        string dbname = WrSqliteVendor.RemoveSemi(new System.Data.SQLite.SQLiteConnectionStringBuilder(ConnectionString).DataSource);
        if (!FileUtils.Exists(dbname))
            throw new System.Data.SQLite.SQLiteException("The database " + dbname + " does not exist.");
        
        base.Open();
    }

    /// <summary>
    /// Test the database by just opening a connection.
    /// </summary>
    /// <returns>True if able to connect.</returns>
    public override Task<bool> TestConnectionAsync()
    {
        System.Data.Common.DbConnectionStringBuilder builder = this.provider.CreateConnectionStringBuilder();
        builder.ConnectionString = ConnectionString;
        string dbFile = builder["data source"] as string;
        // A missing data source gives false. A named file that does not exist throws
        // FileNotFoundException.
        if (string.IsNullOrEmpty(dbFile) || !System.IO.File.Exists(dbFile))
        {
            if (!string.IsNullOrEmpty(dbFile))
                throw new System.IO.FileNotFoundException("The Sqlite database \"" + dbFile + "\" does not exist.");
            return Task.FromResult(false);
        }

        return base.TestConnectionAsync();
    }
}
