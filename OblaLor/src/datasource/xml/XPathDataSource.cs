using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;
using net.obteren.morph;
using net.obteren.tags;
using net.obteren.util;
using net.obteren.util.AccessProviders;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.datasource.abstract_datasource;
using MetaDataElement = ObterenInterfaces.net.obteren.datasource.MetaDataElement;

namespace OblaLor.net.obteren.datasource.xml
{
    /// <summary>
    /// XML data source queried with XPath 1.0 (System.Xml.XPath). The engine creates it by name
    /// (ObterenWrapper.createXmlDatasource, nodeReader, xmlDocument). Selects run from the root
    /// node; ${var} values are bound as the variables $p1, $p2... through XPathCustomContext,
    /// which also gives the windward: functions and the document's namespace prefixes (the
    /// default namespace under "def").
    /// </summary>
    public class XPathDataSource : AbstractDataSource, IDataSourceProviderMetaData
    {
        private static readonly Logger log = Logger.getLogger(typeof(XPathDataSource));

        private XPathNavigator xmlRoot;

        private XPathCustomContext context;

        private XPathQueryHelper queryHelper;

        private string defaultPrefix = "def";

        /// <summary>
        /// Reads the XML from a stream.
        /// </summary>
        /// <param name="xmlData">the XML.</param>
        /// <param name="preserveWhiteSpace">false drops whitespace-only text nodes.</param>
        public XPathDataSource(Stream xmlData, bool preserveWhiteSpace)
        {
            try
            {
                ctor(xmlData, null, preserveWhiteSpace);
            }
            catch (Exception ex)
            {
                throw new DataConnectionException("Failed to create xml datasource", ex);
            }
        }

        /// <summary>
        /// Reads the XML from a connection string ("Url=...;" or a location) through the access
        /// providers, validated against the schema when one is given.
        /// </summary>
        /// <param name="xmlConnectionString">the XML.</param>
        /// <param name="schemaConnectionString">(optional) the schema.</param>
        public XPathDataSource(string xmlConnectionString, string schemaConnectionString)
        {
            if (!xmlConnectionString.Contains("Url="))
                xmlConnectionString = "Url=" + xmlConnectionString + ';';
            if (!string.IsNullOrEmpty(schemaConnectionString) && !schemaConnectionString.Contains("Url="))
                schemaConnectionString = "Url=" + schemaConnectionString + ';';
            // Whitespace is kept unless PreserveWhitespace is "false".
            string preserve = StringUtils.getConnectionStringProperty(xmlConnectionString, "PreserveWhitespace");
            bool preserveWhiteSpace = (preserve ?? "").ToLower().Trim() != "false";
            try
            {
                BaseAccessProvider.Response response = AccessProviderFactory.getAccessProvider(xmlConnectionString).readImport(xmlConnectionString, null);
                BaseAccessProvider.Response schema = null;
                try
                {
                    if (!string.IsNullOrEmpty(schemaConnectionString))
                        schema = AccessProviderFactory.getAccessProvider(schemaConnectionString).readImport(schemaConnectionString, null);
                    ctor(new DotNetInputStream(response.getStream()), schema == null ? null : new DotNetInputStream(schema.getStream()), preserveWhiteSpace);
                }
                finally
                {
                    response.close();
                    schema?.close();
                }
            }
            catch (Exception ex)
            {
                string text = "Error reading " + StringUtils.scrubPassword(xmlConnectionString) + (schemaConnectionString != null ? ", " + StringUtils.scrubPassword(schemaConnectionString) : "");
                log.warn(text, ex);
                throw new DataConnectionException(text, ex);
            }
        }

        /// <summary>
        /// Reads an already parsed document.
        /// </summary>
        public XPathDataSource(XPathDocument document) : this(document.CreateNavigator())
        {
        }

        /// <summary>
        /// Reads the XML under a node; the node is the root node's row.
        /// </summary>
        public XPathDataSource(XPathNavigator node)
        {
            ctor(node.Clone());
        }

        private void ctor(Stream xmlData, Stream schema, bool preserveWhiteSpace)
        {
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            if (schema != null)
            {
                settings.Schemas.Add(null, XmlReader.Create(schema));
                settings.ValidationType = ValidationType.Schema;
            }
            using (XmlReader reader = XmlReader.Create(xmlData, settings))
                ctor(new XPathDocument(reader, preserveWhiteSpace ? XmlSpace.Preserve : XmlSpace.Default).CreateNavigator());
        }

        private void ctor(XPathNavigator root)
        {
            // A non-empty xpath.default.prefix setting replaces "def" for the default namespace.
            string prefix = global::net.obteren.xmlreport.SystemProperties.Props.getString(global::net.obteren.xmlreport.SystemProperties.XPATH_DEFAULT_PREFIX);
            if (!string.IsNullOrEmpty(prefix))
                defaultPrefix = prefix;
            xmlRoot = root;
            context = new XPathCustomContext(new NameTable());
            context.AddNamespace(XPathCustomContext.Prefix, XPathCustomContext.Namespace);
            foreach (XPathNamespace ns in getNamespaces(root))
                context.AddNamespace(ns.Prefix, ns.Url);
            queryHelper = new XPathQueryHelper(xmlRoot, context);
            rootNode = new XPathDataSourceNode(this, new XPathResultRow(xmlRoot.Clone(), context, ""));
        }

        /// <summary>
        /// The namespaces declared in the document, the first binding of a prefix winning; the
        /// default namespace is under the default prefix. xml, xsd and xsi are left out, and so is
        /// the windward prefix of the XPath functions.
        /// </summary>
        private List<XPathNamespace> getNamespaces(XPathNavigator root)
        {
            var list = new List<XPathNamespace>();
            XPathNodeIterator iter = root.Select("//namespace::*");
            while (iter.MoveNext())
            {
                string name = iter.Current.LocalName;
                string url = iter.Current.Value;
                if (name == "xml" || name == "xsd" || name == "xsi" || name == XPathCustomContext.Prefix || string.IsNullOrEmpty(url))
                    continue;
                if (name.Length == 0)
                    name = defaultPrefix;
                if (list.All(ns => ns.Prefix != name))
                    list.Add(new XPathNamespace(name, url));
            }
            return list;
        }

        /// <summary>The namespaces, variables and functions of the selects.</summary>
        internal XPathCustomContext Context => context;

        public override IDataSourceQueryHelper getQueryHelper()
        {
            return queryHelper;
        }

        public override string getDatasourceName()
        {
            return DataSourceProvider.NAME_XML_1_0;
        }

        public override int getQueryMode(string query, BaseTag tag)
        {
            return StringUtils.getActualQueryMode(StringUtils.SELECT_SYNTAX_XPATH, query, tag);
        }

        public override bool supportsDataSets()
        {
            return true;
        }

        /// <summary>
        /// The query with "$[dataSetName]" replaced by the data set's query; a "/" before the
        /// first one is dropped ("/$[orders]/item" over "/root/order" gives "/root/order/item").
        /// </summary>
        public override string combineQueryForDataSet(string dataSetQuery, string query, string dataSetName)
        {
            string name = "$[" + dataSetName + "]";
            int slash = query.IndexOf("/" + name, StringComparison.Ordinal);
            if (slash != -1)
                query = query.Substring(0, slash) + query.Substring(slash + 1);
            return query.Replace(name, dataSetQuery);
        }

        public override void close()
        {
            xmlRoot = null;
        }

        #region IDataSourceProviderMetaData

        public IDataSourceMetaData RootNode => (IDataSourceMetaData) getRootNode();

        public Dictionary<string, string> Properties => new Dictionary<string, string>();

        #endregion

        /// <summary>
        /// A node of the data source: the row it stands on, the loops over its selects, and the
        /// designer metadata of a select as the XML tree its rows have.
        /// </summary>
        public class XPathDataSourceNode : AbstractDataSourceNode, IAbstractDataSourceMetaData
        {
            public XPathDataSourceNode(XPathDataSource dsp, IDataSourceResultRow row) : base(dsp)
            {
                resultRow = row;
            }

            private XPathDataSource XPathSource => (XPathDataSource) abstractDataSource;

            public override bool isSelect(string select, bool textIsNode)
            {
                return StringUtils.isXPathSelect(select, textIsNode);
            }

            public override int getQueryMode(string query, BaseTag tag)
            {
                return abstractDataSource.getQueryMode(query, tag);
            }

            protected override DataSourceIterator makeDataSourceIterator(ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new XPathDataSourceIterator(this, tag, stack, data);
            }

            public IList<MetaDataElement> GetMetaData(BaseTag tag, int index, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetMetaData(this, tag, index, stack);
            }

            public object GetForEach(ForEachTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetForEach(this, tag, stack);
            }

            public object GetQuery(BaseTag tag, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.GetQuery(this, tag, stack);
            }

            public string GetSet(SetTag tag, IList<DataSourceNode> stack, java.util.Locale locale)
            {
                return AbstractDataSourceMetaDataHelper.GetSet(this, tag, stack, locale);
            }

            public string AdjustSelect(string select, IList<DataSourceNode> stack)
            {
                return AbstractDataSourceMetaDataHelper.AdjustSelect(this, select, stack);
            }

            /// <summary>XPath has no row limit: the query is returned as it is.</summary>
            public string TopNSelect(string query, int num)
            {
                return query;
            }

            public void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
            {
                abstractDataSource.SetDseProps(dse, tag, stack);
            }

            /// <summary>
            /// The elements of a select, under the var's name: each row that is an element gives
            /// an XML node with its attributes and child elements (the same names of all rows
            /// merged), a value row gives an XML value. Null for an empty select.
            /// </summary>
            public IList<MetaDataElement> GetMetaDataHelper(string select, string varName, IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType)
            {
                if (string.IsNullOrEmpty(select))
                    return null;
                DataSourceNode[] nodes = stack.ToArray();
                ParsedQuery pq = parse(select, nodes, 0, 0, tagType, false);
                try
                {
                    var elements = new List<MetaDataElement>();
                    var rows = pq.getResult(false) as XPathResultSet;
                    if (rows == null)
                        return elements;
                    java.util.Iterator iter = rows.getRowIterator();
                    while (iter.hasNext())
                    {
                        object item = ((XPathResultRow) iter.next()).Item;
                        XPathNavigator nav = item as XPathNavigator;
                        if (nav == null)
                        {
                            if (elements.All(e => e.MetaType != MetaDataElement.NODE_TYPE.XML_VALUE))
                                elements.Add(new MetaDataElement(varName, null, "${" + varName + "}", select, AbstractDataSourceMetaDataHelper.GetDbType(item.GetType()), MetaDataElement.NODE_TYPE.XML_VALUE));
                        }
                        else if (nav.NodeType == XPathNodeType.Root)
                            AddElements(nav, "${" + varName, elements, select);
                        else
                            AddElement(nav, varName, "${" + varName + "}", select, elements);
                    }
                    return elements;
                }
                catch (DataSourceException dse)
                {
                    abstractDataSource.SetDseProps(dse, null, nodes);
                    throw;
                }
                finally
                {
                    pq.close();
                }
            }

            /// <summary>
            /// Adds the element or attribute under its name to elements, unless one of that name
            /// and kind is there, and then its attributes and child elements to its children.
            /// </summary>
            private void AddElement(XPathNavigator nav, string name, string varSelect, string description, List<MetaDataElement> elements)
            {
                bool attribute = nav.NodeType == XPathNodeType.Attribute;
                if (!attribute && nav.NodeType != XPathNodeType.Element)
                    return;
                var type = attribute ? MetaDataElement.NODE_TYPE.XML_ATTRIBUTE : MetaDataElement.NODE_TYPE.XML_NODE;
                MetaDataElement element = elements.FirstOrDefault(e => e.Name == name && e.MetaType == type);
                if (element == null)
                {
                    bool leaf = attribute || !nav.HasChildren || !nav.Clone().SelectChildren(XPathNodeType.Element).MoveNext();
                    element = new MetaDataElement(name, null, varSelect, description, leaf ? DbType.String : DbType.Object, type);
                    elements.Add(element);
                }
                if (!attribute)
                    AddElements(nav, varSelect.Substring(0, varSelect.Length - 1), element.Children, null);
            }

            /// <summary>
            /// Adds the attributes and child elements of nav, each reached from the ${...} text
            /// varStart by a "." for the first step and a "/" after.
            /// </summary>
            private void AddElements(XPathNavigator nav, string varStart, List<MetaDataElement> children, string description)
            {
                string join = varStart.Contains(".") ? "/" : ".";
                XPathNavigator child = nav.Clone();
                if (child.MoveToFirstAttribute())
                {
                    do
                    {
                        if (child.Prefix == "xsi" || child.Prefix == "xml")
                            continue;
                        string name = child.Prefix.Length == 0 ? child.LocalName : child.Name;
                        AddElement(child, "@" + name, varStart + join + "@" + name + "}", description, children);
                    } while (child.MoveToNextAttribute());
                }
                child = nav.Clone();
                if (child.MoveToFirstChild())
                {
                    do
                    {
                        if (child.NodeType != XPathNodeType.Element)
                            continue;
                        string name = XPathResultRow.QualifiedName(child, XPathSource.Context);
                        AddElement(child, name, varStart + join + name + "}", description, children);
                    } while (child.MoveToNext());
                }
            }

            /// <summary>
            /// Each next() takes the loop's step of rows into the nodes and returns the first;
            /// slots past the last row are null.
            /// </summary>
            protected class XPathDataSourceIterator : AbstractDataSourceIterator
            {
                private readonly XPathDataSourceNode node;

                public XPathDataSourceIterator(XPathDataSourceNode node, ForEachTag tag, DataSourceNode[] stack, IDataSourceResultSet resultSet) : base(node.abstractDataSource, tag, stack, resultSet)
                {
                    this.node = node;
                }

                public override object next()
                {
                    setCount(getCount() + 1);
                    setIndex(getIndex() + getStep());
                    for (int i = 0; i < getStep(); i++)
                    {
                        IDataSourceResultRow row = (IDataSourceResultRow) fullResultsIterator.next();
                        getNodes()[i] = !getItNodes().hasNext() || row == null ? null : new XPathDataSourceNode(node.XPathSource, row);
                    }
                    return getNodes()[0];
                }
            }
        }
    }
}
