using System;
using System.Collections.Generic;
using System.Xml.XPath;
using net.obteren.datasource.abstract_datasource;
using net.obteren.env;

namespace OblaLor.net.obteren.datasource.xml
{
    /// <summary>
    /// A row of an XPath 1.0 select: a node, whose fields are XPath selects relative to it
    /// ("name", "@id", "a/b", "count(item)"), or the one value a select gives.
    /// </summary>
    public class XPathResultRow : DataSourceResultRow
    {
        private readonly object item;

        private readonly XPathCustomContext context;

        private readonly string query;

        internal XPathResultRow(object item, XPathCustomContext context, string query)
        {
            this.item = item;
            this.context = context;
            this.query = query;
        }

        /// <summary>The node (XPathNavigator) or the value.</summary>
        internal object Item => item;

        /// <summary>A node's text, or the value.</summary>
        public override object getValue(int mode, string tagType)
        {
            return item is XPathNavigator ? ((XPathNavigator) item).Value : item;
        }

        /// <summary>
        /// A node's attributes ("@name") and child element names; a node with neither has its own
        /// name, a value row the name "".
        /// </summary>
        public override string[] getFieldNames()
        {
            XPathNavigator nav = item as XPathNavigator;
            if (nav == null)
                return new[] { "" };
            var names = new List<string>();
            XPathNavigator child = nav.Clone();
            if (child.MoveToFirstAttribute())
            {
                do
                    names.Add("@" + child.Name);
                while (child.MoveToNextAttribute());
            }
            child = nav.Clone();
            if (child.MoveToFirstChild())
            {
                do
                {
                    if (child.NodeType == XPathNodeType.Element && !names.Contains(QualifiedName(child, context)))
                        names.Add(QualifiedName(child, context));
                } while (child.MoveToNext());
            }
            if (names.Count == 0)
                names.Add(nav.Name);
            return names.ToArray();
        }

        /// <summary>
        /// The field's value: the text of the one node it selects or the value it gives. When it
        /// selects several nodes, or mode 0 asks for a query, the path that selects them (mode 0).
        /// A field a node does not have is null, except its own name, which gives its text.
        /// </summary>
        /// <exception cref="DataSourceException">the field is not XPath 1.0.</exception>
        public override FieldResult getFieldEx(string fieldName, int mode, string tagType)
        {
            XPathNavigator nav = item as XPathNavigator;
            if (fieldName == null)
                return new FieldResult(getUniquePath(), FieldResult.RESULT_SET);
            if (nav == null)
                return new FieldResult(fieldName.Length == 0 ? item : null, FieldResult.SIMPLE_VALUE);
            if (fieldName.Length == 0)
                return new FieldResult(nav.Value, FieldResult.SIMPLE_VALUE);

            object result;
            try
            {
                result = XPathResultSet.Evaluate(nav, context, fieldName, null);
            }
            catch (Exception ex)
            {
                throw new DataSourceException("Could not evaluate field: " + fieldName, ex, 8);
            }
            if (!(result is List<XPathNavigator>))
                return new FieldResult(XPathResultSet.ToJava(result), FieldResult.SIMPLE_VALUE);
            List<XPathNavigator> nodes = (List<XPathNavigator>) result;
            if (nodes.Count > 1 || nodes.Count == 1 && mode == FieldResult.RESULT_SET)
            {
                string path = getUniquePath();
                return new FieldResult((path.EndsWith("/", StringComparison.Ordinal) ? path : path + "/") + fieldName, FieldResult.RESULT_SET);
            }
            if (nodes.Count == 1)
                return new FieldResult(nodes[0].Value, FieldResult.SIMPLE_VALUE);
            return new FieldResult(fieldName == nav.Name ? nav.Value : null, mode);
        }

        /// <exception cref="DataSourceException">there is no field at the index.</exception>
        public override FieldResult getFieldEx(int index, int mode, string tagType)
        {
            string[] names = getFieldNames();
            if (index < 0 || index >= names.Length)
                throw new DataSourceException("Could not find field at index " + index, 0);
            return getFieldEx(names[index], mode, tagType);
        }

        /// <summary>Each field's value by its name; fields that fail are left out.</summary>
        public override java.util.Map getAllFields()
        {
            java.util.HashMap fields = new java.util.HashMap();
            foreach (string name in getFieldNames())
            {
                try
                {
                    fields.put(name, getFieldEx(name, FieldResult.SIMPLE_VALUE, "").getValue());
                }
                catch (DataSourceException)
                {
                }
            }
            return fields;
        }

        public override string getQuery()
        {
            return query;
        }

        /// <summary>The absolute path of a node ("/orders[1]/order[2]"); a value row's query.</summary>
        public override string getUniquePath()
        {
            XPathNavigator nav = item as XPathNavigator;
            if (nav == null)
                return query;
            var steps = new List<string>();
            nav = nav.Clone();
            while (nav.NodeType != XPathNodeType.Root)
            {
                steps.Insert(0, Step(nav));
                if (!nav.MoveToParent())
                    break;
            }
            return "/" + string.Join("/", steps);
        }

        /// <summary>
        /// The step that selects the node from its parent: its name (any namespace by its URI)
        /// with its position among the siblings of that name and kind.
        /// </summary>
        private static string Step(XPathNavigator nav)
        {
            string test;
            switch (nav.NodeType)
            {
                case XPathNodeType.Attribute:
                    return "@" + NameTest(nav);
                case XPathNodeType.Namespace:
                    return "namespace::" + nav.LocalName;
                case XPathNodeType.Element:
                    test = NameTest(nav);
                    break;
                case XPathNodeType.Comment:
                    test = "comment()";
                    break;
                case XPathNodeType.ProcessingInstruction:
                    test = "processing-instruction('" + nav.LocalName + "')";
                    break;
                default:
                    test = "text()";
                    break;
            }
            int position = 1;
            XPathNavigator sibling = nav.Clone();
            while (sibling.MoveToPrevious())
            {
                if (SameKind(sibling, nav))
                    position++;
            }
            return test + "[" + position + "]";
        }

        private static string NameTest(XPathNavigator nav)
        {
            if (nav.NamespaceURI.Length == 0)
                return nav.LocalName;
            return "*[local-name()='" + nav.LocalName + "' and namespace-uri()='" + nav.NamespaceURI + "']";
        }

        private static bool SameKind(XPathNavigator a, XPathNavigator b)
        {
            if (IsText(a) || IsText(b))
                return IsText(a) && IsText(b);
            return a.NodeType == b.NodeType && a.LocalName == b.LocalName && a.NamespaceURI == b.NamespaceURI;
        }

        private static bool IsText(XPathNavigator nav)
        {
            return nav.NodeType == XPathNodeType.Text || nav.NodeType == XPathNodeType.Whitespace || nav.NodeType == XPathNodeType.SignificantWhitespace;
        }

        /// <summary>
        /// The node's name as a select reads it: with the prefix the context has for its
        /// namespace (the default namespace's is "def").
        /// </summary>
        internal static string QualifiedName(XPathNavigator nav, XPathCustomContext context)
        {
            if (nav.NamespaceURI.Length == 0)
                return nav.LocalName;
            string prefix = nav.Prefix.Length > 0 && context.LookupNamespace(nav.Prefix) == nav.NamespaceURI ? nav.Prefix : context.LookupPrefix(nav.NamespaceURI);
            return string.IsNullOrEmpty(prefix) ? nav.Name : prefix + ":" + nav.LocalName;
        }
    }
}
