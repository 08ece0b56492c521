namespace net.obteren.utils.ado
{
    /// <summary>
    /// The parts of a connection string.
    /// </summary>
    public class WrConnectionParams
    {
        /// <summary>
        /// No parts (an empty connection string).
        /// </summary>
        public WrConnectionParams()
        {
        }

        /// <summary>
        /// A connection that uses the Windows login (no username or password).
        /// </summary>
        public WrConnectionParams(string server, string database)
            : this(null, server, database, null, null)
        {
        }

        public WrConnectionParams(string server, string database, string username, string password)
            : this(null, server, database, username, password)
        {
        }

        /// <param name="odbcProvider">The ODBC driver or OLE DB provider.</param>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        /// <param name="username">The username.</param>
        /// <param name="password">The password.</param>
        public WrConnectionParams(string odbcProvider, string server, string database, string username, string password)
        {
            OdbcProvider = odbcProvider;
            Server = server;
            Database = database;
            Username = username;
            Password = password;
        }

        public string OdbcProvider { get; }

        public string Server { get; }

        public string Database { get; }

        public string Username { get; }

        public string Password { get; }
    }
}
