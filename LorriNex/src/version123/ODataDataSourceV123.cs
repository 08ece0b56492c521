/*
 * Connects to an OData service at protocol version 1, 2 or 3, chosen from the connection string.
 * It fetches the service's $metadata document to build an EDM model and iterates query results as
 * nodes. HTTPClientResponseMessageV123 adapts an HttpWebResponse to the response-message interface
 * that the OData message reader consumes, so ReadModelFromMessage can parse the metadata reply.
 * ODataDataSourceV123 loads the model lazily on first Model access. It hands the model and version
 * to the utilities object for reading lists and building URIs, and its nested node type wraps each
 * result row in a new node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Microsoft.Data.OData;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using OblaLor.net.obteren.AccessProviders;
using OblaLor.net.obteren.AccessProviders.protocols;
using OblaLor.net.obteren.datasource.abstract_datasource;
using net.obteren.tags;
using net.obteren.util;
using Microsoft.Data.Edm;
using net.obteren.env;

namespace LorriNex.net.obteren.odata.version123
{
    /// <summary>
    /// Read-only adapter over the wrapped response: the status setters throw, while SetHeader
    /// writes into the response's own header collection. Disposing the adapter disposes the
    /// HttpWebResponse.
    /// </summary>
    public class HTTPClientResponseMessageV123 : IODataResponseMessage, IDisposable
    {

        private readonly HttpWebResponse response;

        public HTTPClientResponseMessageV123(HttpWebResponse res)
        {
            response = res;
        }

        public string StatusDescription
        {
            get { return response.StatusDescription; }
            // The status comes from the server, so any attempt to change it raises
            // NotSupportedException.
            set { throw new NotSupportedException(); }
        }

        public void Dispose()
        {
            response.Dispose();
        }

        public string GetHeader(string headerName)
        {
            return response.Headers[headerName];
        }

        public IEnumerable<KeyValuePair<string, string>> Headers
        {
            // Because this is an iterator block, the headers are read from the response each time
            // the sequence is enumerated, not when the property is fetched.
            get
            {
                foreach (var key in response.Headers.Keys)
                {
                    yield return new KeyValuePair<string, string>(key.ToString(), response.Headers[key.ToString()]);
                }
            }
        }

        public void SetHeader(string headerName, string headerValue)
        {
            response.Headers[headerName] = headerValue;
        }

        public int StatusCode
        {
            get { return (int)response.StatusCode; }
            set { throw new NotSupportedException(); }
        }

        public Stream GetStream()
        {
            return response.GetResponseStream();
        }
    }



    public class ODataDataSourceV123 : ODataDataSourceBase
    {
        /// <summary>
        /// Same version the constructor falls back to when the connection string has no Version
        /// property.
        /// </summary>
        public const ODataVersion DEFAULT_VERSION = ODataVersion.V3;
        protected readonly ODataVersion oDataVersion;

        protected IEdmModel model;

        public ODataDataSourceV123(string connectionString)
            : base(connectionString)
        {
            string v = StringUtils.getConnectionStringProperty(connectionString, "Version");
            rootNode = new ODataNode(this, null);
            if (string.IsNullOrEmpty(v))
                oDataVersion = ODataVersion.V3;
            else
            {
                // Only the exact strings "1", "2" and "3" are accepted, so "3.0" or " 3" throws
                // DataConnectionException. A missing or empty value has already selected V3.
                switch (v)
                {
                    case "1": oDataVersion = ODataVersion.V1; break;
                    case "2": oDataVersion = ODataVersion.V2; break;
                    case "3": oDataVersion = ODataVersion.V3; break;
                    default: throw new DataConnectionException("OData version must be 1, 2, or 3. Was " + v);
                }
            }
        }

        #region Public Properties

        public override int Version
        {
            // Adds one to the enum's integer value, so V1 (numbered 0 in the library) reports 1
            // and V3 reports 3.
            get { return (int)oDataVersion + 1; }
        }

        #endregion

        protected override ODataUtilitiesBase CreateUtilsInstance()
        {
            return new ODataUtilitiesV123();
        }

        public ODataVersion ODataVersion
        {
            get { return oDataVersion; }
        }

        public IEdmModel Model
        {
            get
            {
                // Lazy load: the first read issues a $metadata request, and ReadModel stores the
                // result through the setter. As long as model stays null, every read sends a new
                // request.
                if (model == null)
                    ReadModel();
                return model;
            }
            set { model = value; }
        }

        public override object ModelObj
        {
            get { return Model; }
        }

        internal override ODataUtilitiesBase.ReadListResult ReadList(BaseFullAccessProvider.ConnectionFull connection, string query)
        {
            // Goes through ModelObj, so the first list read may trigger the metadata request
            // before the query runs.
            return Utils.ReadList(connection, query, ModelObj, ODataVersion);
        }

        internal override string BuildUri(string rootUri, string selectUri, List<object> parameters)
        {
            return Utils.BuildUri(rootUri, selectUri, parameters, ModelObj, ODataVersion);
        }



        protected override void ReadModel()
        {
            // Builds a new property string from empty, carrying only HTTP headers for this
            // request. It sets an Atom/XML Accept header, a DataServiceVersion header with the
            // configured version, and a MaxDataServiceVersion header fixed at V3.
            string connectionString = StringUtils.updateConnectionStringProperty("", "http.header.Accept", "application/atom+xml,application/xml");
            connectionString = StringUtils.updateConnectionStringProperty(connectionString, "http.header.DataServiceVersion", ODataUtils.ODataVersionToString(oDataVersion));
            connectionString = StringUtils.updateConnectionStringProperty(connectionString, "http.header.MaxDataServiceVersion", ODataUtils.ODataVersionToString(ODataVersion.V3));
            // Uses the inherited connection; the cast requires that it returns the HTTP access
            // provider's response type.
            using (HttpAccessProvider.ResponseHttp response = (HttpAccessProvider.ResponseHttp)connection.Request("$metadata", connectionString))
            {
                ReadModelFromMessage(response);
            }
        }

        private void ReadModelFromMessage(HttpAccessProvider.ResponseHttp response)
        {
            // The reader allows up to V3 whatever version is configured, and caps the message size
            // at the shared MAX_MESSAGE_SIZE.
            ODataMessageReaderSettings settingsOData = new ODataMessageReaderSettings { MaxProtocolVersion = ODataVersion.V3, MessageQuotas = new ODataMessageQuotas { MaxReceivedMessageSize = ODataUtilitiesBase.MAX_MESSAGE_SIZE } };
            // Objects are disposed in this order: the reader, then the adapter (which disposes the
            // HttpWebResponse), then the outer ResponseHttp in ReadModel.
            using (HTTPClientResponseMessageV123 httpClientMessage = new HTTPClientResponseMessageV123((HttpWebResponse)response.Response))
            {
                using (ODataMessageReader messageReader = new ODataMessageReader(httpClientMessage, settingsOData))
                {
                    this.Model = messageReader.ReadMetadataDocument();
                }
            }
        }

        private class ODataNode : ODataBaseNode
        {
            public ODataNode(ODataDataSourceV123 parentDatasource, IDataSourceResultRow entry)
                : base(parentDatasource, entry)
            {
            }

            protected override global::net.obteren.datasource.DataSourceIterator makeDataSourceIterator(ForEachTag tag, global::net.obteren.datasource.DataSourceNode[] stack, IDataSourceResultSet data)
            {
                // The result set must be a .NET result set, otherwise the cast throws
                // InvalidCastException.
                return new ODataIterator(tag, stack, (OblaLor.net.obteren.datasource.abstract_datasource.IDataSourceDotNetResultSet)data, (ODataDataSourceV123)abstractDataSource);
            }

            internal class ODataIterator : ODataBaseNode.ODataIteratorBase
            {
                internal ODataIterator(ForEachTag t, global::net.obteren.datasource.DataSourceNode[] stack, OblaLor.net.obteren.datasource.abstract_datasource.IDataSourceDotNetResultSet resultSet, ODataDataSourceBase dsp)
                    : base(t, stack, resultSet, dsp)
                {
                }
                /// <summary>
                /// Adds one to the count and the step to the index, then fills step node slots from
                /// the full results iterator. A slot is set to null when the item-node iterator
                /// reports no more items or the row is null. It returns slot 0, which may therefore
                /// be null.
                /// </summary>
                public override Object next()
                {
                    setCount(getCount() + 1);
                    setIndex(getIndex() + getStep());

                    for (int i = 0; i < getStep(); i++)
                    {
                        IDataSourceResultRow entry = null;
                        entry = (IDataSourceResultRow)fullResultsIterator.next();
                        if (!getItNodes().hasNext() || entry == null)
                            getNodes()[i] = null;
                        else
                        {
                            getNodes()[i] = new ODataNode((ODataDataSourceV123)abstractDataSource, entry);
                        }
                    }
                    return getNodes()[0];
                }
            }
        }
    }
}
