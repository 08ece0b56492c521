/*
 * Adapts the Saxon-based XML data source for .NET callers. Streams are wrapped as Java input
 * streams, and factory overrides make the base class build .NET-aware nodes, query helpers and
 * iterators. The nested node class derives template metadata by running an XPath select through
 * parse and walking each returned row. For each row it recursively describes elements, their
 * attributes and their child elements as MetaDataElement trees with derived template paths.
 * Entries are merged by name and node type, so repeated rows extend one tree instead of
 * duplicating it. Schema types of matched nodes are mapped to .NET types and then to database
 * types through WrColumn.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ikvm.extensions;
using java.io;
using java.lang;
using Ixberia.net.obteren.utils;
using net.sf.saxon.s9api;
using net.sf.saxon.type;
using net.obteren.datasource;
using net.obteren.datasource.abstract_datasource;
using net.obteren.datasource.xml;
using net.obteren.morph;
using net.obteren.tags;
using net.obteren.utils.ado;
using ObterenInterfaces.net.obteren.datasource;
using OblaLor.net.obteren.datasource.abstract_datasource;
using MetaDataElement = ObterenInterfaces.net.obteren.datasource.MetaDataElement;
using net.obteren.env;

namespace OblaLor.net.obteren.datasource.xml.saxon
{
    /// <summary>
    /// Both creation hooks overridden here return the .NET subclasses, which is what lets the
    /// metadata code below cast query results to SaxonResultSetDotNet.
    /// </summary>
    public class SaxonDataSourceDotNet : SaxonDataSource, IDataSourceProviderMetaData
    {
        private readonly int MAX_CACHE_ENTRIES = 100;

        /// <summary>
        /// Creates a data source that reads from externally specified XML/Schema streams.
        /// </summary>
        /// <param name="xmlData">XML data stream.</param>
        /// <param name="schemaFile">(optional) schema stream.</param>
        public SaxonDataSourceDotNet(Stream xmlData, Stream schemaFile) : base(ConvertStream(xmlData),
            ConvertStream(schemaFile))
        {
        }

        /// <summary>
        /// Creates a data source that reads from externally specified XML stream.
        /// </summary>
        /// <param name="xmlData">XML data stream.</param>
        public SaxonDataSourceDotNet(Stream xmlData) : base(ConvertStream(xmlData))
        {
        }

        /// <summary>
        /// Creates a data source that reads from externally specified XML/Schema.
        /// </summary>
        /// <param name="xmlConnectionString">XML data.</param>
        /// <param name="schemaConnectionString">(optional) schema.</param>
        public SaxonDataSourceDotNet(string xmlConnectionString, string schemaConnectionString) : base(xmlConnectionString, schemaConnectionString)
        {
        }

        /// <summary>
        /// Creates a data source that reads from externally specified XML.
        /// </summary>
        /// <param name="xmlData">XML data.</param>
        public SaxonDataSourceDotNet(string xmlData) : base(xmlData)
        {
        }

        /// <summary>
        /// Rewinds the stream to position zero before wrapping it, so a stream that was just
        /// written or already read is consumed from its start. Setting Position requires a seekable
        /// stream. A null stream yields null, which lets the optional schema argument pass through
        /// as absent.
        /// </summary>
        public static InputStream ConvertStream(Stream stream)
        {
            if (stream == null)
                return null;
            stream.Position = 0;
            return new JavaInputStream(stream);
        }

        /// <summary>
        /// Called by the base class when it needs a node for a result row; returning the nested
        /// .NET node gives that node the metadata interface.
        /// </summary>
        protected override XpathDataSourceNode makeDataSourceNode(IDataSourceResultRow row)
        {
            return new XpathDataSourceNodeDotNet(row, this);
        }

        /// <summary>
        /// Supplies the helper whose result sets are SaxonResultSetDotNet, the type
        /// GetMetaDataHelper expects when it reads rows.
        /// </summary>
        protected override SaxonQueryHelper makeQueryHelper(XdmNode xmlRootNode, XPathCompiler xPathCompiler)
        {
            return new SaxonQueryHelperDotNet(xmlRootNode, xPathCompiler);
        }

        #region IDataSourceProviderMetaData

        private static readonly string key =
            "9bb0v000fba0bb9ba030f00bv0v00b3b0b9b9b0bkbbbq00bq0j0b0900bj0q0fbbbfbj0bb3bq0q0f0b0f0k0a0fbq0fba0kbbb300bb0kbb0q03000k00ba0v0v0bb9bf0a000j090k0f0k000fba0f00000a00b00v0f0b0f0k0a00bk0a000r093kj9jbjf3w3j3q309zaza003000r00jqjf3bb9303w3f3w393bjw3q3f3rbza003000r00jqjf3bb93b3f3kjj3aj99zakj933j93w3r0w3d3q3bjf3kjq3ajvj9bzad3w3r0w3d3q3bjf39j$3f33j9bzaf0a0a0a0a9r0kj930j99zaa090v0v0a0a009r0$3f3q3kj9309za09r00j93q3kj9309zaq0a0rk30a0rka0k0a0k0r0b3939j0j0jqbza0j93qjr039fb09zad3w3r0f9fb09zad3w3r0b9fb09za9b9br0w3d3q3bjq3b39bzabj93w3wkb3kjf3jjb3w3q3jjabw3q3r3b3f30jqj0jr0$3q3f3r39bza0jd3q3b39jbj09akb3kjf3jjb3w3q3j9akrb9bdbr0qjw3f3ajr3d30bzaw393$393q3v3b9akb3q33jf3bbr093930jw39303q3$bzaf303q3w3d3vjf309r0kjd30jw39303q3$b";

        /// <summary>
        /// Represents the root node of the xml document.
        /// </summary>
        public IDataSourceMetaData RootNode
        {
            // The cast throws InvalidCastException if the base class returns a root node that does
            // not implement IDataSourceMetaData.
            get { return (IDataSourceMetaData)getRootNode(); }
        }

        public Dictionary<string, string> Properties
        {
            // A new empty dictionary is built on each read, so entries a caller adds to it are not
            // kept.
            get { return new Dictionary<string, string>(); }
        }

        /// <summary>
        /// Result node that also answers metadata requests. The tag-level entry points hand the
        /// work to AbstractDataSourceMetaDataHelper. GetMetaDataHelper and AddToMeta do the
        /// XML-specific work of turning query results into MetaDataElement trees.
        /// </summary>
        public class XpathDataSourceNodeDotNet : XpathDataSourceNode, IAbstractDataSourceMetaData
        {
            /// <summary>
            /// Keys are lower case because ConvertToDotNetType lowercases the schema type name
            /// before lookup, so dateTime matches datetime and untypedAtomic matches untypedatomic.
            /// Both date and datetime map to DateTime.
            /// </summary>
            private static readonly Dictionary<string, System.Type> mapToDotNetType = new
                                                                                          Dictionary<string,
                                                                                              System.Type>
                                                                                          {
                                                                                              { "boolean", typeof(bool) },
                                                                                              { "date", typeof(System.DateTime) },
                                                                                              { "datetime", typeof(System.DateTime) },
                                                                                              { "decimal", typeof(decimal) },
                                                                                              { "int", typeof(int) },
                                                                                              { "string", typeof(string) },
                                                                                              { "untypedatomic", typeof(string) }
                                                                                          };

            /// <summary>
            /// The same data source object fills both data source parameters of the base
            /// constructor.
            /// </summary>
            public XpathDataSourceNodeDotNet(SaxonDataSourceDotNet dsp) : base(dsp, dsp)
            {
            }


            public XpathDataSourceNodeDotNet(IDataSourceResultRow s, SaxonDataSourceDotNet dsp) : base(dsp, dsp, s)
            {
            }

            private SaxonDataSourceDotNet SaxonDataSource
            {
                get { return (SaxonDataSourceDotNet)abstractDataSource; }
            }

            /// <summary>
            /// The result set is cast to IDataSourceDotNetResultSet, so only .NET result sets such
            /// as SaxonResultSetDotNet can drive this iterator; any other type throws
            /// InvalidCastException.
            /// </summary>
            protected override DataSourceIterator makeDataSourceIterator(ForEachTag t, DataSourceNode[] stack, IDataSourceResultSet data)
            {
                return new XpathDataSourceIteratorDotNet(this, t, stack, (IDataSourceDotNetResultSet) data, SaxonDataSource);
            }

            /// <summary>
            /// These metadata entry points pass this node, with the tag and stack, to
            /// AbstractDataSourceMetaDataHelper.
            /// </summary>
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

            /// <summary>
            /// num is ignored and the query text is returned unchanged.
            /// </summary>
            public string TopNSelect(string query, int num)
            {
                return query;
            }

            public IList<MetaDataElement> GetMetaDataHelper(string select, string varName,
                IEnumerable<DataSourceNode> stack, string tagType, int tagXmlType)
            {
                try
                {
                    if (string.IsNullOrEmpty(select))
                        return null;
                    var o = parse(select, stack.ToArray(), 0, 0, tagType, false);
                    var varO = o.getResult(false);
                    var iter = (varO as SaxonResultSetDotNet)?.getRowIterator();
                    if (iter == null)
                    {
                        return new List<MetaDataElement>();
                    }
                    var res = new List<MetaDataElement>();
                    while (iter.hasNext())
                    {
                        // The outer varName goes to AddToMeta as its select argument and the
                        // original query as its xpathSelect. For example, varName item and a
                        // returned element row give an entry named row with path ${item}.
                        var varI = ((SaxonResultRow) iter.next()).getNode(0);
                        if (varI is XdmAtomicValue)
                            AddToMeta(varName, varName, res, (XdmAtomicValue) varI, select);
                        else if (varI is XdmNode)
                        {
                            var node = (XdmNode) varI;
                            string varName1;
                            if (node.getNodeKind() == XdmNodeKind.ATTRIBUTE)
                                varName1 = "@" + node.getNodeName().getLocalName();
                            else if (node.getNodeKind() == XdmNodeKind.ELEMENT)
                                varName1 = node.getNodeName().getLocalName();
                            else
                                continue;
                            AddToMeta(varName1, varName, res, node, select);
                        }
                    }
                    return res;
                }
                catch (DataSourceException dse)
                {
                    // Attaches the node stack to the exception before rethrowing; no tag is known
                    // here, hence null, and throw; keeps the original stack trace.
                    abstractDataSource.SetDseProps(dse, null, stack.ToArray());
                    throw;
                }
            }

            public void SetDseProps(DataSourceException dse, BaseTag tag, DataSourceNode[] stack)
            {
                abstractDataSource.SetDseProps(dse, tag, stack);
            }


            /// <summary>
            /// Adds or merges one result item into metas. varName names the entry, select is the
            /// template-side path its own path is derived from, and xpathSelect is the query stored
            /// on the entry. An existing entry with the same name and node type is reused, so an
            /// element seen in several rows becomes one entry whose children accumulate. For
            /// elements the method recurses into child elements with the path extended by /name,
            /// building a nested tree.
            /// </summary>
            private void AddToMeta(string varName, string select, List<MetaDataElement> metas, XdmItem item,
                string xpathSelect)
            {
                if (item is XdmAtomicValue)
                {
                    // Normalising null to an empty string keeps the string checks below from
                    // seeing null.
                    if (select == null)
                        select = "";
                    // Only the first earlier value entry with the same name is taken.
                    MetaDataElement n = null;
                    foreach (var theMatch in metas)
                    {
                        if (!isMatchingNode(theMatch, varName, MetaDataElement.NODE_TYPE.XML_VALUE))
                            continue;
                        n = theMatch;
                        break;
                    }
                    var rootAttribute = xpathSelect == "/*" || ((select != null) && select.StartsWith("/"));
                    string varS;
                    if (string.IsNullOrEmpty(select))
                    {
                        if (rootAttribute)
                        {
                            TRAP.trap();
                            varS = "/" + ((XdmAtomicValue) item).getStringValue();
                        }
                        else
                        {
                            TRAP.trap();
                            varS = ".";
                        }
                    }
                    else
                    {
                        // Paths already starting with . or / are used as they are; anything else
                        // becomes a ${...} expression.
                        if (select.StartsWith(".") || select.StartsWith("/"))
                        {
                            TRAP.trap();
                            varS = select;
                        }
                        else
                        {
                            // Only the first / or @ is turned into a dot. For example, item gives
                            // ${item}, a/b/c gives ${a.b/c}, and a@x gives ${a.@x}, because / is
                            // dropped while @ is kept after the dot.
                            varS = "${" + select;
                            var varI = varS.IndexOfAny(new [] {'/', '@'});
                            TRAP.trap(varI != -1 && varS[varI] == '@');
                            if (varI == -1)
                                varS += "}";
                            else
                            {
                                TRAP.trap();
                                varS = varS.Substring(0, varI) + "." + varS.Substring(varS[varI] == '/' ? varI + 1 : varI) + "}";
                            }
                        }
                    }
                    // An entry already present is left untouched, so the path and type from the
                    // first row are kept.
                    if (n == null)
                    {
                        n = new MetaDataElement(varName, null,
                            varS,
                            xpathSelect, WrColumn.SystemTypeToDbType(item.GetType()),
                            MetaDataElement.NODE_TYPE.XML_VALUE);
                        metas.Add(n);
                    }
                    else
                        TRAP.trap();
                } else if (item is XdmNode)
                {
                    var node = (XdmNode) item;
                    // Only elements and attributes produce metadata; other node kinds return
                    // without changes.
                    if (node.getNodeKind() != XdmNodeKind.ATTRIBUTE && node.getNodeKind() != XdmNodeKind.ELEMENT)
                        return;
                    var nodeType = node.getNodeKind() == XdmNodeKind.ELEMENT
                        ? MetaDataElement.NODE_TYPE.XML_NODE
                        : MetaDataElement.NODE_TYPE.XML_ATTRIBUTE;
                    if (select == null)
                        select = "";
                    MetaDataElement existingNode = null, childNode;
                    // childNode stays null unless a matching entry already exists; it carries that
                    // entry's earlier children into the merged list below.
                    childNode = existingNode;
                    foreach (var theMatch in metas)
                    {
                        if (!isMatchingNode(theMatch, varName, nodeType))
                            continue;
                        existingNode = childNode = theMatch;
                        break;
                    }
                    // When true, paths stay plain XPath such as /name instead of ${...}, and
                    // attribute paths built below get no closing brace.
                    var rootElement = xpathSelect == "/*" || ((select != null) && select.StartsWith("/"));
                    string varS;

                    if (string.IsNullOrEmpty(select))
                    {
                        // With no select, a root element gets /localname and any other node the
                        // context path.
                        if (rootElement)
                            varS = "/" + node.getNodeName().getLocalName();
                        else
                            varS = ".";
                    }
                    else
                    {
                        if (select.StartsWith(".") || select.StartsWith("/"))
                            varS = select;
                        else
                        {
                            varS = "${" + select;
                            var varI = varS.IndexOfAny(new [] {'/', '@'});
                            TRAP.trap(varI != -1 && varS[varI] == '@');
                            if (varI == -1)
                                varS += "}";
                            else
                            {
                                varS = varS.Substring(0, varI) + "." + varS.Substring(varS[varI] == '/' ? varI + 1 : varI) + "}";
                            }
                        }
                    }
                    if (existingNode == null)
                    {
                        // Only a new entry looks up the schema type; a missing or complex type
                        // becomes object before the database type mapping.
                        var st = node.getUnderlyingNode().getSchemaType();
                        existingNode = new MetaDataElement(varName, null,
                            varS,
                            xpathSelect, WrColumn.SystemTypeToDbType(ConvertToDotNetType(st)), nodeType);
                        metas.Add(existingNode);
                    }
                    // Attributes have no children, so their entry is complete at this point.
                    if (node.getNodeKind() == XdmNodeKind.ATTRIBUTE)
                        return;

                    //child elements
                    var childrenElements = new List<MetaDataElement>();
                    // The merged child list starts with attribute children recorded from earlier
                    // rows, so those are kept and not added twice.
                    if (childNode != null)
                    {
                        for (var i = 0; i < childNode.Children.Count; i++)
                        {
                            if (childNode.Children[i].MetaType == MetaDataElement.NODE_TYPE.XML_ATTRIBUTE)
                                childrenElements.Add(childNode.Children[i]);
                        }
                    }

                    // MoveTo puts node on the first attribute and returns the iterator the loop
                    // keeps advancing. node is a cursor shared by the attribute and child passes,
                    // so the PARENT move after the loop puts it back on the element before the
                    // child axis is read.
                    var seqIter = MoveTo(ref node, Axis.ATTRIBUTE);
                    if (seqIter != null)
                    {
                        // A continue inside this do/while jumps to the while condition, so skipped
                        // attributes still advance the iterator.
                        do
                        {
                            var varQ = node.getNodeName();
                            var varS1 = varQ.getPrefix();
                            // Attributes with the xsi or xml prefix are left out of the metadata.
                            if ((varS1 != null) && (varS1 == "xsi" || varS1 == "xml"))
                                continue;
                            var varS2 = varQ.getLocalName();

                            string name;
                            string qualifiedName;

                            // Without a namespace the name is the local name. A namespaced
                            // attribute is named prefix:local when it has a prefix and by the
                            // local name alone otherwise; the qualified form adds @ in front.
                            if (string.IsNullOrEmpty(varQ.getNamespaceURI()))
                            {
                                name = varS2;
                                qualifiedName = "@" + varS2;
                            }
                            else
                            {
                                TRAP.trap(string.IsNullOrEmpty(varS1));
                                if (string.IsNullOrEmpty(varS1))
                                {
                                    Trap.trap();
                                    name = varS2;
                                    qualifiedName = "@" + varS2;
                                }
                                else
                                {
                                    Trap.trap();
                                    name = varS1 + ":" + varS2;
                                    qualifiedName = "@" + varS1 + ":" + varS2;
                                }
                            }

                            // Attributes already in the merged list are skipped, which keeps
                            // repeated rows from adding duplicates.
                            if (isMatchingChild(childrenElements, name, MetaDataElement.NODE_TYPE.XML_ATTRIBUTE))
                                continue;
                            // This is an attribute.
                            var st = node.getUnderlyingNode().getSchemaType();
                            // Builds the attribute path from the element path. ${item} becomes
                            // ${item.@id}, and ${a.b} already has a dot so it becomes ${a.b/@id}.
                            // A root path /root becomes /root/@id with no brace added.
                            var sb = new System.Text.StringBuilder(varS);
                            if (varS.endsWith("}"))
                                sb.Remove(sb.Length - 1, 1);
                            if (!rootElement && SuperStringBuilder.IndexOf(sb, '.') == -1)
                                sb.Append("." + qualifiedName);
                            else
                                sb.Append("/" + qualifiedName);
                            if(!rootElement)
                                sb.Append('}');
                            childrenElements.Add(new MetaDataElement(name, null, sb.ToString(),
                                null, WrColumn.SystemTypeToDbType(ConvertToDotNetType(st)),
                                MetaDataElement.NODE_TYPE.XML_ATTRIBUTE));
                        } while (MoveToNextInCurrentSequence(ref node, seqIter));
                        MoveTo(ref node, Axis.PARENT);
                    }

                    // Element children from earlier rows come after the attributes, so Children
                    // ends up ordered as attributes, known elements, then new elements.
                    if (childNode != null)
                    {
                        for (var i = 0; i < childNode.Children.Count; i++)
                        {
                            if (childNode.Children[i].MetaType == MetaDataElement.NODE_TYPE.XML_NODE)
                                childrenElements.Add(childNode.Children[i]);
                        }
                    }

                    // The same cursor moves to the first child, and MoveTo skips text, comments
                    // and any other child that is neither an element nor an attribute.
                    seqIter = MoveTo(ref node, Axis.CHILD);
                    if (seqIter != null)
                    {
                        do
                        {
                            if (node.getNodeKind() != XdmNodeKind.ELEMENT)
                                continue;
                            var varQ = node.getNodeName();
                            var varS2 = varQ.getLocalName();
                            string name;
                            // Unlike attributes, a namespaced child element without a prefix gets
                            // def: in front of its local name.
                            if (string.IsNullOrEmpty(varQ.getNamespaceURI()))
                                name = varS2;
                            else
                            {
                                var varS1 = varQ.getPrefix();
                                if (string.IsNullOrEmpty(varS1))
                                    name = "def:" + varS2;
                                else
                                    name = varS1 + ":" + varS2;
                            }
                            // Extends this node's select, or its path when select is empty (. if
                            // that is empty too). For example, select item and child price give
                            // item/price, which the recursive call turns into ${item.price}.
                            var newSelect =
                                ((select.Length == 0) ? ((varS.Length == 0) ? "." : varS) : select) + "/" +
                                name;
                            // Recursion passes childrenElements as metas, so a child already
                            // listed is merged rather than added again; nested entries get a null
                            // xpathSelect.
                            AddToMeta(name, newSelect, childrenElements, node, null);
                        } while (MoveToNextInCurrentSequence(ref node, seqIter));
                        MoveTo(ref node, Axis.PARENT);
                    }

                    // The merged list already holds the earlier children gathered above, so
                    // replacing Children loses nothing.
                    existingNode.Children = childrenElements;
                }
            }

            /// <summary>
            /// Returns object for a missing or complex type and for any simple type name not in the
            /// map. Names are lowercased first, so matching ignores case.
            /// </summary>
            public static System.Type ConvertToDotNetType(SchemaType schemaType)
            {
                if (schemaType == null || schemaType.isComplexType())
                    return typeof(object);
                var n = schemaType.getName().toLowerCase();
                if (mapToDotNetType.ContainsKey(n))
                    return mapToDotNetType[n];
                Trap.trap();
                return typeof(object);
            }

            /// <summary>
            /// Returns prefix:local when the node name has a prefix, otherwise just the local name.
            /// </summary>
            public static string GetFullName(XdmNode node)
            {
                var varQ = node.getNodeName();
                if (string.IsNullOrEmpty(varQ.getPrefix()))
                    return varQ.getLocalName();
                return varQ.getPrefix() + ":" + varQ.getLocalName();
            }

            /// <summary>
            /// Moves node to the first element or attribute along axis and returns the live
            /// iterator so MoveToNextInCurrentSequence can continue from there. Returns null when
            /// the axis has none, though node may already have been moved onto a skipped item.
            /// </summary>
            public static XdmSequenceIterator MoveTo(ref XdmNode node, Axis axis)
            {
                var varI = node.axisIterator(axis);
                while (varI.hasNext())
                {
                    var varX = varI.next() as XdmNode;
                    if (varX == null)
                        continue;
                    node = varX;
                    if (node.getNodeKind() != XdmNodeKind.ELEMENT &&
                        node.getNodeKind() != XdmNodeKind.ATTRIBUTE)
                        continue;
                    return varI;
                }
                return null;
            }

            /// <summary>
            /// Advances node with the same filter on an iterator from MoveTo. Returns false at the
            /// end or for a null iterator, leaving node on the last node it read.
            /// </summary>
            public static bool MoveToNextInCurrentSequence(ref XdmNode node, XdmSequenceIterator seqIter)
            {
                if (seqIter != null)
                {
                    while (seqIter.hasNext())
                    {
                        var nextItem = seqIter.next() as XdmNode;
                        if (nextItem == null)
                            continue;
                        node = nextItem;
                        if (node.getNodeKind() != XdmNodeKind.ELEMENT &&
                            node.getNodeKind() != XdmNodeKind.ATTRIBUTE)
                            continue;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Entries match only when both name and node type agree, so an element and an
            /// attribute with the same name stay separate.
            /// </summary>
            private static bool isMatchingNode(MetaDataElement mde, string name,
                MetaDataElement.NODE_TYPE type)
            {
                if (mde.MetaType == type && mde.Name == name)
                    return true;
                return false;
            }

            private static bool isMatchingChild(IEnumerable<MetaDataElement> children, string name,
                MetaDataElement.NODE_TYPE type)
            {
                foreach (var mde in children)
                {
                    if (isMatchingNode(mde, name, type))
                        return true;
                }
                return false;
            }

            protected class
                XpathDataSourceIteratorDotNet : XpathDataSourceNode.XpathDataSourceIterator
            {
                public XpathDataSourceIteratorDotNet(XpathDataSourceNode node, ForEachTag t,
                    DataSourceNode[] stack, IDataSourceDotNetResultSet resultSet, SaxonDataSourceDotNet dsp) : base(
                    node, t, stack, resultSet)
                {
                }
            }
        }

        #endregion
    }
}
