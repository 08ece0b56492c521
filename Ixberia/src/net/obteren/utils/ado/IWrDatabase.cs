using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado
{
    /// <summary>
    /// A database on a server and, once LoadMetadata is called, its tables, views and stored procedures.
    /// </summary>
    public interface IWrDatabase
    {
        /// <summary>
        /// The name of the database.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The schema used for names given without one (null if none).
        /// </summary>
        string DefaultSchema { get; }

        /// <summary>
        /// The tables (null until LoadMetadata is called).
        /// </summary>
        WrTable[] Tables { get; }

        /// <summary>
        /// The views (null until LoadMetadata is called).
        /// </summary>
        WrView[] Views { get; }

        /// <summary>
        /// The stored procedures (null until LoadMetadata is called).
        /// </summary>
        WrStoredProcedure[] StoredProcedures { get; }

        /// <summary>
        /// Reads the tables, views and stored procedures of the database.
        /// </summary>
        /// <param name="credentials">The login to the database.</param>
        /// <param name="owner">Which elements to read (user, system or both) and what to read of them.</param>
        /// <param name="status">If not null, called as loading progresses.</param>
        void LoadMetadata(WrCredentials credentials, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status);

        /// <summary>
        /// Reads the tables, views and stored procedures of the database.
        /// </summary>
        /// <param name="connStr">The connection string to the database.</param>
        /// <param name="owner">Which elements to read (user, system or both) and what to read of them.</param>
        /// <param name="status">If not null, called as loading progresses.</param>
        void LoadMetadata(string connStr, WrVendor.ELEM_OWNER owner, WrDatabase.LoadStatus status);
    }
}
