/*
 * Exposes the JSON data source to .NET callers by forwarding a connection string or raw JSON text,
 * plus a mode, to JsonDataSource.
 */
namespace OblaLor.net.obteren.datasource.json
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using global::net.obteren.datasource.abstract_datasource;
    using global::net.obteren.datasource.json;
    using global::net.obteren.env;
    using global::net.obteren.tags;
    using ObterenInterfaces.net.obteren.datasource;


    public partial class JsonDataSourceDotNet : JsonDataSource, IDataSourceProviderMetaData
    {
        /// <summary>
        /// The values reach the base constructor as the ints 1 and 2.
        /// </summary>
        public enum MODE
        {
            CONNECTION_STRING = 1,
            RAW_TEXT = 2
        }

        public JsonDataSourceDotNet(string jsonConnectionString, MODE mode)
            : base(jsonConnectionString, (int)mode)
        {
        }

        /// <summary>
        /// Any int is forwarded as the mode with no range check here.
        /// </summary>
        public JsonDataSourceDotNet(string jsonConnectionString, int mode)
            : base(jsonConnectionString, mode)
        {
        }
    }
}
