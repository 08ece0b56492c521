namespace WindwardPlatform.net.windward.data
{
    /// <summary>
    /// One registered ADO.NET provider (a row of DbProviderFactories.GetFactoryClasses()).
    /// </summary>
    public class DbProvider
    {
        public DbProvider(string name, string description, string invariantName, string assemblyQualifiedName)
        {
            Name = name;
            Description = description;
            InvariantName = invariantName;
            AssemblyQualifiedName = assemblyQualifiedName;
        }

        /// <summary>
        /// Display name, ex: "Odbc Data Provider".
        /// </summary>
        public string Name { get; }

        public string Description { get; }

        /// <summary>
        /// The name the provider is asked for by, ex: "System.Data.Odbc".
        /// </summary>
        public string InvariantName { get; }

        /// <summary>
        /// The DbProviderFactory class of the provider.
        /// </summary>
        public string AssemblyQualifiedName { get; }

        public override string ToString()
        {
            return InvariantName;
        }
    }
}
