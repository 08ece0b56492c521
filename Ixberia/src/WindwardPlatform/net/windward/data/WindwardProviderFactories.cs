using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace WindwardPlatform.net.windward.data
{
    /// <summary>
    /// The ADO.NET providers registered for this application (machine.config and the application's
    /// configuration file, system.data/DbProviderFactories).
    /// </summary>
    public static class WindwardProviderFactories
    {
        private static readonly Dictionary<string, DbProviderFactory> factories = new Dictionary<string, DbProviderFactory>();

        /// <summary>
        /// Returns all registered providers.
        /// </summary>
        /// <param name="unloadable">The registered providers whose factory class cannot be found.</param>
        /// <returns>All registered providers, in the order they are registered.</returns>
        public static List<DbProvider> GetFactoryClasses(out List<DbProvider> unloadable)
        {
            List<DbProvider> providers = new List<DbProvider>();
            unloadable = new List<DbProvider>();
            DataTable table = DbProviderFactories.GetFactoryClasses();
            foreach (DataRow row in table.Rows)
            {
                DbProvider provider = new DbProvider(row["Name"] as string, row["Description"] as string,
                    row["InvariantName"] as string, row["AssemblyQualifiedName"] as string);
                if (string.IsNullOrEmpty(provider.InvariantName))
                    continue;
                providers.Add(provider);
                if (provider.AssemblyQualifiedName == null || Type.GetType(provider.AssemblyQualifiedName, false) == null)
                    unloadable.Add(provider);
            }
            return providers;
        }

        /// <summary>
        /// Returns the factory of a provider.
        /// </summary>
        /// <param name="invariantName">The invariant name of the provider, ex: "System.Data.Odbc".</param>
        /// <exception cref="ArgumentException">If no provider of that name is registered or it cannot be loaded.</exception>
        public static DbProviderFactory GetFactory(string invariantName)
        {
            lock (factories)
            {
                if (factories.TryGetValue(invariantName, out DbProviderFactory factory))
                    return factory;
                factory = DbProviderFactories.GetFactory(invariantName);
                factories[invariantName] = factory;
                return factory;
            }
        }

        /// <summary>
        /// Forget the factories loaded so far, so the next calls load them again.
        /// </summary>
        public static void FlushDbProviderFactoriesCache()
        {
            lock (factories)
                factories.Clear();
        }
    }
}
