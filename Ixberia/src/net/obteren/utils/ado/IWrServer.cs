using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A database server of a vendor.
    /// </summary>
    public interface IWrServer
    {
        /// <summary>
        /// The name of the server.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The databases on the server that this login can see.
        /// </summary>
        IWrDatabase[] GetDatabases(WrCredentials credentials);

        /// <summary>
        /// The databases on the server that this connection string can see.
        /// </summary>
        IWrDatabase[] GetDatabases(string connStr);

        /// <summary>
        /// A database on this server, by name (nothing is read until its LoadMetadata is called).
        /// </summary>
        IWrDatabase CreateDatabase(string database, WrCredentials credentials);
    }
}
