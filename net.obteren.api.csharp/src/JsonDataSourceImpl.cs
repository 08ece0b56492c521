/*
 * Builds a JSON data source from a stream, or from a string that MODE marks as a connection string
 * or as raw JSON.
 */
using System.IO;
using OblaLor.net.obteren.datasource.json;

namespace net.obteren.api.csharp
{
    public class JsonDataSourceImpl  : DataSourceImplBase
    {
        public enum MODE
        {
            CONNECTION_STRING = 1,
            RAW_TEXT = 2,
        }

        public JsonDataSourceImpl(string jsonConnectionString, MODE mode)
        {
            datasource = new JsonDataSourceDotNet(jsonConnectionString, (int) mode);
        }

        public JsonDataSourceImpl(Stream fileStream)
        {
            datasource = new JsonDataSourceDotNet(fileStream);
        }

        /// <summary>
        /// Hides Dispose rather than overriding it; calls through IDisposable or the base type run
        /// the base version, which closes the same way.
        /// </summary>
        public new void Dispose()
        {
            datasource?.close();
        }
    }
}
