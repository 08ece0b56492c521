using System.Collections.Specialized;
using System.Configuration;

namespace WindwardPlatform.net.windward.config
{
    /// <summary>
    /// Reads the application's settings and connection strings from its configuration file.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// The appSettings of the application's configuration file.
        /// </summary>
        public static NameValueCollection AppSettings => ConfigurationManager.AppSettings;

        /// <summary>
        /// Returns the connection string with this name from the configuration file, or null if there is none.
        /// </summary>
        /// <param name="name">The name of the connection string.</param>
        public static ConnStringSettings GetConnectionStrings(string name)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            return settings == null ? null : new ConnStringSettings(settings.Name, settings.ConnectionString, settings.ProviderName);
        }
    }
}
