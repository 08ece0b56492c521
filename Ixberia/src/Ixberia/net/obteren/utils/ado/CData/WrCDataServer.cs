using System;
using System.Data.Common;
using net.obteren.utils.ado;

namespace Ixberia.net.obteren.utils.ado.CData
{
    public class WrCDataServer : IWrServer, IComparable
    {
        private readonly DbProviderFactory provider;

        public WrCDataServer(DbProviderFactory provider, string name)
        {
            this.provider = provider;
            Name = name;
        }

        public string Name { get; }

        #region IWrServer Members

        public IWrDatabase[] GetDatabases(WrCredentials credentials)
        {
            // A server maps to exactly one database, named null, since the driver's data source
            // has no database list.
            return new IWrDatabase[] {new WrCDataDatabase(provider, Name, null)};
        }

        public IWrDatabase[] GetDatabases(string connStr)
        {
            Trap.trap();
            IWrDatabase[] ret = new IWrDatabase[1];
            // The server and database come from the connection string, not from this object's
            // name.
            WrConnectionParams cp = WrVendor.GetConnectionParams(provider, connStr);
            ret[0] = new WrCDataDatabase(provider, cp.Server, cp.Database);
            return ret;
        }

        public IWrDatabase CreateDatabase(string database, WrCredentials credentials)
        {
            return new WrCDataDatabase(provider, Name, database);
        }

        /// <summary>This is true if the passed in object has a lower sort value.</summary>
        /// <param name="obj">The object to compare to.</param>
        /// <returns>Negitive if the passed in object should appear before this object, 0 if in the same place, positive 
        /// if the passed in object should appear after this object.</returns>
        public int CompareTo(object obj)
        {
            WrCDataServer other = obj as WrCDataServer;
            if (other == null)
                return 1;
            // Servers sort by name; anything that is not a WrCDataServer sorts before this one.
            return Name.CompareTo(other.Name);
        }

        #endregion
    }
}
