namespace WindwardPlatform.net.windward.config
{
    /// <summary>
    /// A named connection string and the invariant name of the ADO.NET provider it is for.
    /// </summary>
    public class ConnStringSettings
    {
        public ConnStringSettings(string name, string connectionString, string providerName)
        {
            Name = name;
            ConnectionString = connectionString;
            ProviderName = providerName;
        }

        public string Name { get; }

        public string ConnectionString { get; }

        /// <summary>
        /// The invariant name of the provider, ex: "System.Data.SQLite".
        /// </summary>
        public string ProviderName { get; }
    }
}
