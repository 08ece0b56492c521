using System;
using net.obteren.datasource;
using net.obteren.util;
using LorriNex.net.obteren.odata.version123;
using LorriNex.net.obteren.odata.version4;

namespace LorriNex.net.obteren.odata
{
    /// <summary>
    /// This factory is used to construct the proper ODataDataSource that can connect to the proper version.
    /// </summary>
    public class ODataFactory
    {
        /// <summary>
        /// REverts to version 4 if not set.
        /// </summary>
        public const int DEFAULT_VERSION = 4;

        /// <summary>
        /// creates the datasource to use to read a specific version with the OData connection string.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns>The datasource object to use to connect.</returns>
        public static DataSourceProvider CreateDatasource(string connectionString)
          {
	        // A missing or non-numeric Version uses the default of 4; any value of 4 or higher
	        // selects the V4 reader, and anything lower, including zero or negatives, selects the
	        // V1–3 reader.
	        var version = StringUtils.getConnectionStringProperty(connectionString, "Version");
            int iversion;
            if (!int.TryParse(version, out iversion))
                iversion = DEFAULT_VERSION;
            if (iversion >= 4)
                return new ODataDataSourceV4(connectionString);
            
            return new ODataDataSourceV123(connectionString);
          }
      }
  }
