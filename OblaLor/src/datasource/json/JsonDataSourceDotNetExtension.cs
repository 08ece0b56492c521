/*
 * Adds stream-based constructors and factory overrides so the base JSON data source builds .NET
 * subclasses: a JsonQueryHelperDotNet for queries and a JsonDataNodeDotNet for rows, whose ForEach
 * iteration uses JsonDataIteratorDotNet. The node and iterator provide ICloneable by casting the
 * base clone() result, and RootNode exposes the base root node through the metadata interface.
 */
namespace OblaLor.net.obteren.datasource.json
{
    using global::net.obteren.datasource;
    using global::net.obteren.datasource.abstract_datasource;
    using global::net.obteren.datasource.json;
    using global::net.obteren.tags;
    using System;
    using System.Collections.Generic;
    using ObterenInterfaces.net.obteren.datasource;

    public partial class JsonDataSourceDotNet
    {
        /// <summary>
        /// Driver Name: Json
        /// </summary>
        /// <param name="inputStream"></param>
        /// <param name="encoding"></param>
        public JsonDataSourceDotNet(java.io.InputStream inputStream, string encoding) : base(inputStream, encoding)
        {

        }

        /// <summary>
        /// Driver Name: datasource.json
        /// </summary>
        /// <param name="jsonStream"></param>
        public JsonDataSourceDotNet(System.IO.Stream jsonStream)
            : base(new global::net.obteren.morph.JavaInputStream(jsonStream), "UTF-8")
        {
        }

        /// <summary>
        /// Driver Name: datasource.json
        /// The encoding is ignored; the stream is read as UTF-8.
        /// </summary>
        /// <param name="jsonStream"></param>
        public JsonDataSourceDotNet(System.IO.Stream jsonStream, string encoding)
            : base(new global::net.obteren.morph.JavaInputStream(jsonStream), "UTF-8")
        {
        }

        /// <summary>
        /// Passes this data source and the result of getProperties along with the stream and
        /// encoding; this helper's result-set factories produce the JsonResultSetDotNet that
        /// metadata queries cast to.
        /// </summary>
        protected override JsonQueryHelper makeQueryHelper(java.io.InputStream jsonStream, string encoding)
        {
            return new JsonQueryHelperDotNet(jsonStream, encoding, this, getProperties());
        }

        /// <summary>
        /// Each result row gets a JsonDataNodeDotNet, so nodes carry the metadata methods of the
        /// other partial file.
        /// </summary>
        protected override JsonDataNode makeDataNode(IDataSourceResultRow row)
        {
            return new JsonDataNodeDotNet(this, row);
        }

        /// <summary>
        /// A root node that does not implement IDataSourceMetaData makes this cast throw
        /// InvalidCastException.
        /// </summary>
        public IDataSourceMetaData RootNode
        {
            get
            {
                return (IDataSourceMetaData)getRootNode();
            }
        }

        /// <summary>
        /// A new empty dictionary is built on every read, so entries a caller adds are not kept.
        /// </summary>
        public Dictionary<string, string> Properties
        {
            get
            {
                return new Dictionary<string, string>();
            }
        }

        public partial class JsonDataNodeDotNet : JsonDataNode, OblaLor.net.obteren.datasource.abstract_datasource.IAbstractDataSourceMetaData, ICloneable
        {
            /// <summary>
            /// A data source that is not a JsonDataSource makes the cast in the base call throw
            /// InvalidCastException.
            /// </summary>
            public JsonDataNodeDotNet(AbstractDataSource abstractDataSource, IDataSourceResultRow row) : base((JsonDataSource)abstractDataSource, abstractDataSource, row)
            {

            }

            public JsonDataNodeDotNet(AbstractDataSource abstractDataSource) : base((JsonDataSource)abstractDataSource, abstractDataSource)
            {

            }

            /// <summary>
            /// The as cast yields null when clone() returns something other than a
            /// JsonDataNodeDotNet.
            /// </summary>
            public object Clone()
            {
                return clone() as JsonDataNodeDotNet;
            }



            protected override DataSourceIterator makeDataSourceIterator(ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new JsonDataIteratorDotNet(this, tag, stack, data);
            }

            public class JsonDataIteratorDotNet : JsonDataNode.JsonDataIterator, ICloneable
            {

                public JsonDataIteratorDotNet(JsonDataNodeDotNet node, ForEachTag fet, DataSourceNode[] stack, IDataSourceResultSet resultSet) : base(node, fet, stack, resultSet)
                {

                }

                /// <summary>
                /// As with the node, the as cast yields null for any other clone() type.
                /// </summary>
                public object Clone()
                {
                    return clone() as JsonDataIteratorDotNet;
                }
            }
        }
    }
}
