/*
 * Wraps one System.Xml XmlNode and gives it a Java-flavoured API for XPath queries, text access
 * and tree edits. Query methods run XPath on the wrapped node, either with no namespaces, with a
 * namespace manager built from a prefix-to-URI map, or with a single prefix and URI. Each hit is
 * wrapped as a TinyElement for elements or as a TinyNode otherwise. List results go through
 * NodeListToArrayList, which keeps only elements, and come back as a TinyList. XPath errors are
 * rethrown as TinyException with the method and its arguments appended to the message, while
 * remove, removeChildren and setText change the underlying document in place.
 */
using System.Collections;
using System.Net;
using System.Xml;
using System.Xml.XPath;

namespace net.obteren.env.xml
{
    public class TinyNode : java.lang.Object
    {
        /// <summary>
        /// Holds the node without copying it, so every wrapper around the same XmlNode sees the
        /// same edits.
        /// </summary>
        public TinyNode(XmlNode xn)
        {
            this.xmlNode = xn;
        }

        /// <summary>
        /// Shares the other wrapper's node rather than cloning it.
        /// </summary>
        internal TinyNode(TinyNode tinyNode)
        {
            this.xmlNode = tinyNode.xmlNode;
        }

        public virtual TinyNode selectSingleNode(java.util.Map nsMap, string xpath)
        {
            try
            {
                // A fresh NameTable per call means the prefixes registered here apply only to this
                // one query.
                var xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
                java.util.Iterator iterator = nsMap.keySet().iterator();
                for (;;)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    // Keys and values must be strings; any other type makes the cast throw
                    // InvalidCastException, which the XPathException handler does not catch.
                    string prefix = (string) iterator.next();
                    string uri = (string) nsMap.get(prefix);
                    xmlNamespaceManager.AddNamespace(prefix, uri);
                }
                // Returns the first match in document order, or null when nothing matches.
                XmlNode xmlNode = this.xmlNode.SelectSingleNode(xpath, xmlNamespaceManager);
                TinyNode result;
                if (xmlNode == null)
                {
                    result = null;
                }
                else if (!(xmlNode is XmlElement))
                {
                    result = new TinyNode(xmlNode);
                }
                else
                {
                    result = new TinyElement((XmlElement) xmlNode);
                }
                return result;
            }
            catch (XPathException ex)
            {
                // Example: a malformed expression "a[" produces the XPathException message
                // followed by " - selectSingleNode(namespaceMap,a[)".
                throw new TinyException(ex.Message + " - selectSingleNode(namespaceMap," + xpath + ")", ex);
            }
        }

        public virtual string getLocalName()
        {
            return this.xmlNode.LocalName;
        }

        /// <summary>
        /// Works like the map overload but registers exactly one prefix; the error message echoes
        /// the prefix, URI and expression.
        /// </summary>
        public virtual TinyNode selectSingleNode(string ns, string uri, string xpath)
        {
            try
            {
                var xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
                xmlNamespaceManager.AddNamespace(ns, uri);
                XmlNode xmlNode = this.xmlNode.SelectSingleNode(xpath, xmlNamespaceManager);
                TinyNode result;
                if (xmlNode == null)
                {
                    result = null;
                }
                else if (!(xmlNode is XmlElement))
                {
                    result = new TinyNode(xmlNode);
                }
                else
                {
                    result = new TinyElement((XmlElement) xmlNode);
                }
                return result;
            }
            catch (XPathException ex)
            {
                throw new TinyException(string.Concat(new string[]
                {
                    ex.Message,
                    " - selectSingleNode(",
                    ns,
                    ",",
                    uri,
                    ",",
                    xpath,
                    ")"
                }), ex);
            }
        }

        /// <summary>
        /// Returns null for a detached node; the owning XmlDocument is not an XmlElement, so the
        /// parent of a root element comes back as a plain TinyNode.
        /// </summary>
        public virtual TinyNode getParent()
        {
            XmlNode parentNode = this.xmlNode.ParentNode;
            TinyNode result;
            if (parentNode == null)
            {
                result = null;
            }
            else if (parentNode is XmlElement)
            {
                result = new TinyElement((XmlElement) parentNode);
            }
            else
            {
                result = new TinyNode(parentNode);
            }
            return result;
        }

        public virtual TinyList selectNodes(java.util.Map nsMap, string xpath)
        {
            TinyList result;
            try
            {
                var xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
                java.util.Iterator iterator = nsMap.entrySet().iterator();
                for (;;)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    // Each map entry supplies one prefix and its URI; both must be strings.
                    var entry = (java.util.Map.Entry) iterator.next();
                    xmlNamespaceManager.AddNamespace((string) entry.getKey(), (string) entry.getValue());
                }
                // Matches that are not elements, such as attributes or text nodes, are dropped
                // here, so a query like "@id" yields an empty list.
                result = new TinyList(this.NodeListToArrayList(this.xmlNode.SelectNodes(xpath, xmlNamespaceManager)));
            }
            catch (XPathException ex)
            {
                throw new TinyException(ex.Message + " - selectNodes(namespaceMap," + xpath + ")", ex);
            }
            return result;
        }

        public virtual int removeChildren(java.util.Map nsMap, string xpath)
        {
            int removedCount = 0;
            // The count is taken before anything is removed and covers only the element matches,
            // because selectNodes discards other node types.
            TinyList tinyList = this.selectNodes(nsMap, xpath);
            if (tinyList != null)
            {
                removedCount = tinyList.size();
                java.util.Iterator iterator = tinyList.iterator();
                for (;;)
                {
                    if (!iterator.hasNext())
                    {
                        break;
                    }
                    var tinyNode = (TinyNode) iterator.next();
                    // The list is a snapshot, so detaching nodes from the document does not
                    // disturb this iteration; each element is removed from its own parent.
                    tinyNode.remove();
                }
            }
            return removedCount;
        }

        public virtual TinyList children()
        {
            // Assumes the wrapped node is an XmlElement, otherwise the cast throws
            // InvalidCastException; text, comment and other non-element children are left out.
            return new TinyList(this.NodeListToArrayList(((XmlElement) this.xmlNode).ChildNodes));
        }

        public virtual string asXML()
        {
            // Includes the node's own start and end tags, not just its content.
            return this.xmlNode.OuterXml;
        }

        /// <summary>
        /// Builds a snapshot, so later edits to the document do not change the returned list's
        /// membership.
        /// </summary>
        private ArrayList NodeListToArrayList(XmlNodeList xnl)
        {
            var arrayList = new ArrayList();
            for (int i = 0; i < xnl.Count; i++)
            {
                XmlNode xmlNode = xnl[i];
                if (xmlNode is XmlElement)
                {
                    arrayList.Add(xnl[i]);
                }
            }
            return arrayList;
        }

        public virtual TinyList selectNodes(string xpath)
        {
            TinyList result;
            try
            {
                // Without a namespace manager, prefixed names in xpath cannot be resolved and
                // raise an XPathException, which is reported as a TinyException.
                result = new TinyList(this.NodeListToArrayList(this.xmlNode.SelectNodes(xpath)));
            }
            catch (XPathException ex)
            {
                throw new TinyException(ex.Message + " - selectNodes(" + xpath + ")", ex);
            }
            return result;
        }

        public virtual bool hasContent()
        {
            // A null node or one with no children, such as an element with only attributes, counts
            // as empty.
            return this.xmlNode != null && this.xmlNode.HasChildNodes;
        }

        /// <summary>
        /// Compares wrappers by reference to the underlying XmlNode and counts only element
        /// children. Example: for the children &lt;a/&gt;, some text, &lt;b/&gt;, a wrapper of
        /// &lt;b/&gt; gives 1, and a node that is not a child gives -1.
        /// </summary>
        public virtual int indexOf(TinyNode tinyNode)
        {
            TinyList tinyList = this.children();
            java.util.Iterator iterator = tinyList.iterator();
            int index = 0;
            for (;;)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                var child = (TinyNode) iterator.next();
                if (tinyNode.xmlNode == child.xmlNode)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public virtual TinyNode selectSingleNode(string xpath)
        {
            TinyNode result;
            try
            {
                XmlNode xmlNode = this.xmlNode.SelectSingleNode(xpath);
                if (xmlNode == null)
                {
                    result = null;
                }
                else if (!(xmlNode is XmlElement))
                {
                    result = new TinyNode(xmlNode);
                }
                else
                {
                    result = new TinyElement((XmlElement) xmlNode);
                }
            }
            catch (XPathException ex)
            {
                throw new TinyException(ex.Message + " - selectSingleNode(" + xpath + ")", ex);
            }
            return result;
        }

        /// <summary>
        /// Example: "xs:string" gives "string", and "string" has no colon and is returned
        /// unchanged; only the first colon is considered.
        /// </summary>
        protected internal virtual string stripPrefix(string qname)
        {
            int colonIndex = qname.IndexOf(':');
            string result;
            if (colonIndex == -1)
            {
                result = qname;
            }
            else
            {
                result = qname.Substring(colonIndex + 1);
            }
            return result;
        }

        public virtual void setText(string s)
        {
            ((XmlElement) this.xmlNode).InnerText = s;
        }

        /// <summary>
        /// Returns text only when the first child is a text or CDATA node; with no children, or any
        /// other first child, the result is null.
        /// </summary>
        public virtual string getText()
        {
            if (this.xmlNode.HasChildNodes)
            {
                // The enum names "Text" and "CDATA" match XmlNodeType.Text and XmlNodeType.CDATA;
                // whitespace and other node types fall through to null.
                string strA = this.xmlNode.FirstChild.NodeType.ToString();
                if (strA.Equals("Text") || strA.Equals("CDATA"))
                {
                    if (!this.xmlNode.FirstChild.HasChildNodes)
                    {
                        // InnerText joins the text of all descendants, not just the first child.
                        return this.xmlNode.InnerText;
                    }
                    // Both strings are HTML-decoded so that entity forms compare equal; child
                    // elements leave tags in the markup, so the strings differ and null is
                    // returned.
                    string text = WebUtility.HtmlDecode(this.xmlNode.InnerText);
                    string s = WebUtility.HtmlDecode(this.xmlNode.InnerXml);
                    if (text.Equals(s))
                    {
                        return text;
                    }
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Like the map overload, with exactly one prefix registered; non-element matches are
        /// dropped.
        /// </summary>
        public virtual TinyList selectNodes(string ns, string uri, string xpath)
        {
            TinyList result;
            try
            {
                var xmlNamespaceManager = new XmlNamespaceManager(new NameTable());
                xmlNamespaceManager.AddNamespace(ns, uri);
                result = new TinyList(this.NodeListToArrayList(this.xmlNode.SelectNodes(xpath, xmlNamespaceManager)));
            }
            catch (XPathException ex)
            {
                throw new TinyException(string.Concat(new string[]
                {
                    ex.Message,
                    " - selectNodes(",
                    ns,
                    ",",
                    uri,
                    ",",
                    xpath,
                    ")"
                }), ex);
            }
            return result;
        }

        /// <summary>
        /// Detaches this element from its parent and wraps the removed node; a node with no parent
        /// or one that is not an element throws.
        /// </summary>
        public virtual TinyNode remove()
        {
            XmlNode node = ((XmlElement) this.xmlNode).ParentNode.RemoveChild(this.xmlNode);
            return new TinyNode(node);
        }

        public virtual string valueOf(string xpath)
        {
            // XPath errors here propagate as XPathException rather than TinyException.
            XmlNode xmlNode = this.xmlNode.SelectSingleNode(xpath);
            string result;
            if (xmlNode == null)
            {
                // A missing node and a node with empty text both give "".
                result = "";
            }
            else
            {
                result = xmlNode.InnerText;
            }
            return result;
        }

        /// <summary>
        /// Gives code in the same assembly the raw node behind the wrapper.
        /// </summary>
        internal virtual XmlNode getNode()
        {
            return this.xmlNode;
        }

        protected internal XmlNode xmlNode;
    }
}
