/*
 * Connects to an OData V4 service. The constructor fixes the protocol version and creates the root
 * report node; list reads and URI building are handed to the V4 utilities together with the
 * service model. The model itself is fetched from $metadata the first time it is needed. Rows from
 * a result set are wrapped in ODataNode instances by the nested iterator so report loops can walk
 * them.
 */
using System;
using Microsoft.OData;
using Microsoft.OData.Edm;
using net.obteren.tags;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource;
using OblaLor.net.obteren.AccessProviders;
using OblaLor.net.obteren.AccessProviders.protocols;
using static net.obteren.util.StringUtils;

namespace LorriNex.net.obteren.odata.version4
{
    public class ODataDataSourceV4 : ODataDataSourceBase
    {
        public ODataDataSourceV4(string connectionString) : base(connectionString)
        {
            rootNode = new ODataNode(this, null);
            this.ODataVersion = ODataVersion.V4;
        }

        public override int Version => 4;

        protected override ODataUtilitiesBase CreateUtilsInstance()
        {
            return new ODataUtilitiesV4();
        }

        public override object ModelObj => Model;

        internal override ODataUtilitiesBase.ReadListResult ReadList(BaseFullAccessProvider.ConnectionFull connection, string query)
        {
            return Utils.ReadList(connection, query, ModelObj, ODataVersion);
        }

        internal override string BuildUri(string rootUri, string selectUri, System.Collections.Generic.List<object> parameters)
        {
            return Utils.BuildUri(rootUri, selectUri, parameters, ModelObj, ODataVersion);
        }

        protected override void ReadModel()
        {
            // Starts from an empty control string and adds three HTTP headers. OData-Version and
            // OData-MaxVersion get the same version string, so the metadata request asks for
            // exactly this version.
            string controlData = updateConnectionStringProperty("", "http.header.Accept", "application/atom+xml,application/xml");
            controlData = updateConnectionStringProperty(controlData, "http.header.OData-Version", Microsoft.OData.ODataUtils.ODataVersionToString(ODataVersion));
            controlData = updateConnectionStringProperty(controlData, "http.header.OData-MaxVersion", Microsoft.OData.ODataUtils.ODataVersionToString(ODataVersion));
            // The using disposes the access-layer response once the model has been parsed.
            using (HttpAccessProvider.ResponseHttp response = (HttpAccessProvider.ResponseHttp)connection.Request("$metadata", controlData))
                ReadModelFromMessage(response);
        }

        private void ReadModelFromMessage(HttpAccessProvider.ResponseHttp response)
        {
            var settings = new ODataMessageReaderSettings();
            // The reader version is fixed at V4 and the size limit comes from the shared
            // MAX_MESSAGE_SIZE setting. Both usings close the wrapped HttpWebResponse and the
            // reader after ReadMetadataDocument returns.
            settings.Version = Microsoft.OData.ODataVersion.V4;
            settings.MessageQuotas.MaxReceivedMessageSize = ODataUtilitiesBase.MAX_MESSAGE_SIZE;
            
            using (HTTPClientResponseMessageV4 httpMessage = new HTTPClientResponseMessageV4((System.Net.HttpWebResponse)response.Response))
            using (var messageReader = new ODataMessageReader(httpMessage, settings))
                Model = messageReader.ReadMetadataDocument();
        }

        public Microsoft.OData.ODataVersion ODataVersion { get; }

        private IEdmModel model;
        /// <summary>
        /// Loaded lazily: each read while model is null sends a $metadata request. Because
        /// ReadModelFromMessage assigns through the setter, the result is then cached; if parsing
        /// throws, model stays null and the next read retries.
        /// </summary>
        public Microsoft.OData.Edm.IEdmModel Model
        {
            get
            {
                if (model == null)
                    ReadModel();
                return model;
            }
            set => model = value;
        }

        class ODataNode : ODataBaseNode
        {
            public ODataNode(ODataDataSourceV4 parentDatasource, IDataSourceResultRow entry) : base(parentDatasource, entry)
            {
            }

            protected override DataSourceIterator makeDataSourceIterator(ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new ODataIterator(tag, stack, (OblaLor.net.obteren.datasource.abstract_datasource.IDataSourceDotNetResultSet)data, (ODataDataSourceV4)abstractDataSource);
            }

            internal class ODataIterator : ODataBaseNode.ODataIteratorBase
            {
                internal ODataIterator(ForEachTag t, DataSourceNode[] stack, OblaLor.net.obteren.datasource.abstract_datasource.IDataSourceDotNetResultSet resultSet, ODataDataSourceBase dsp) : 
                    base(t, stack, resultSet, dsp)
                {
                }

                /// <summary>
                /// Advances count by one and index by the step, then pulls that many rows from the
                /// full result iterator into the node slots. A slot becomes null when the node
                /// iterator has no next element or the row is null. With a step of 2, two rows fill
                /// slots 0 and 1, and slot 0 is returned.
                /// </summary>
                public override object next()
                {
                    setCount(getCount() + 1);
                    setIndex(getIndex() + getStep());

                    for (int i = 0; i < getStep(); i++)
                    {
                        IDataSourceResultRow res = null;
                        res = (IDataSourceResultRow)fullResultsIterator.next();

                        if (!getItNodes().hasNext() || res == null)
                            getNodes()[i] = null;
                        else
                            getNodes()[i] = new ODataNode((ODataDataSourceV4)abstractDataSource, res);
                    }
                    return getNodes()[0];
                }
            }
        }
    }
}
