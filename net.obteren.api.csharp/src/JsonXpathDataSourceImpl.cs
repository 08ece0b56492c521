/*
 * Builds a JSON XPath data source from a stream, optionally with a named encoding, or from a
 * string whose meaning MODE selects.
 */
using System;
using System.IO;
using OblaLor.net.obteren.datasource.json_xpath;

namespace net.obteren.api.csharp
{
    public class JsonXpathDataSourceImpl : DataSourceImplBase
    {
        public enum MODE
        {
            CONNECTION_STRING = 1,
            RAW_TEXT = 2,
        }

        public JsonXpathDataSourceImpl(Stream jsonData, String encoding)
        {
            datasource = new JsonXpathDataSourceDotNet(jsonData, encoding);
        }

        public JsonXpathDataSourceImpl(Stream jsonData)
        {
            datasource = new JsonXpathDataSourceDotNet(jsonData);
        }

        public JsonXpathDataSourceImpl(string jsonData, MODE mode)
        {
            // MODE is passed as its int value: 1 for a connection string, 2 for raw text.
            datasource = new JsonXpathDataSourceDotNet(jsonData, (int) mode);
        }
    }
}
