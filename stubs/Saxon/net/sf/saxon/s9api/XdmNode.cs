// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmNode, a node of a document, held as a System.Xml XPathNavigator.

using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

namespace net.sf.saxon.s9api
{
	public class XdmNode : XdmItem
	{
		private readonly XPathNavigator navigator;

		internal XdmNode(XPathNavigator navigator)
		{
			this.navigator = navigator.Clone();
		}

		// A navigator of its own, free to move.
		internal XPathNavigator getNavigator()
		{
			return navigator.Clone();
		}

		internal override XPathItem toXPathItem()
		{
			return navigator.Clone();
		}

		public virtual XdmNodeKind getNodeKind()
		{
			return XdmNodeKind.of(navigator.NodeType);
		}

		// Elements, attributes and processing instructions have a name; a namespace node is named by its prefix
		// (the default namespace's node has none); other nodes have none (null).
		public virtual QName getNodeName()
		{
			switch (navigator.NodeType)
			{
				case XPathNodeType.Element:
				case XPathNodeType.Attribute:
					return new QName(navigator.Prefix, navigator.NamespaceURI, navigator.LocalName);
				case XPathNodeType.ProcessingInstruction:
					return new QName(navigator.LocalName);
				case XPathNodeType.Namespace:
					return navigator.LocalName.Length == 0 ? null : new QName(navigator.LocalName);
				default:
					return null;
			}
		}

		public override string getStringValue()
		{
			return navigator.Value;
		}

		public virtual net.sf.saxon.om.NodeInfo getUnderlyingNode()
		{
			return new net.sf.saxon.om.NavigatorNodeInfo(navigator);
		}

		public virtual XdmNode getParent()
		{
			XPathNavigator parent = navigator.Clone();
			return parent.MoveToParent() ? new XdmNode(parent) : null;
		}

		public virtual string getAttributeValue(QName name)
		{
			XPathNavigator attribute = navigator.Clone();
			return attribute.MoveToAttribute(name.getLocalName(), name.getNamespaceURI()) ? attribute.Value : null;
		}

		public virtual XdmSequenceIterator axisIterator(Axis axis)
		{
			return new XdmSequenceIterator(axisNodes(axis, null));
		}

		// The nodes of the axis of the axis' own kind (attributes on the attribute axis, elements on the others) that
		// have the name.
		public virtual XdmSequenceIterator axisIterator(Axis axis, QName name)
		{
			return new XdmSequenceIterator(axisNodes(axis, name));
		}

		private List<XdmItem> axisNodes(Axis axis, QName name)
		{
			var nodes = new List<XdmItem>();
			XPathNavigator step = navigator.Clone();
			if (axis == Axis.SELF)
			{
				add(nodes, step, name);
			}
			else if (axis == Axis.PARENT)
			{
				if (step.MoveToParent())
				{
					add(nodes, step, name);
				}
			}
			else if (axis == Axis.ATTRIBUTE)
			{
				if (step.NodeType == XPathNodeType.Element && step.MoveToFirstAttribute())
				{
					do
					{
						add(nodes, step, name);
					}
					while (step.MoveToNextAttribute());
				}
			}
			else if (step.MoveToFirstChild())
			{
				do
				{
					add(nodes, step, name);
				}
				while (step.MoveToNext());
			}
			return nodes;
		}

		private static void add(List<XdmItem> nodes, XPathNavigator node, QName name)
		{
			if (name != null)
			{
				bool kind = node.NodeType == XPathNodeType.Element || node.NodeType == XPathNodeType.Attribute;
				if (!kind || node.LocalName != name.getLocalName() || node.NamespaceURI != name.getNamespaceURI())
				{
					return;
				}
			}
			nodes.Add(new XdmNode(node));
		}

		// The namespace the prefix stands for on this node ("" for the default namespace), null if none.
		internal string lookupNamespace(string prefix)
		{
			return navigator.LookupNamespace(prefix);
		}

		// The typed value: from the schema type a validated element or attribute carries (none for empty content;
		// an element of element-only content has none: FOTY0012); else the string value, as xs:untypedAtomic for
		// elements, attributes, text and documents, as xs:string for the other kinds.
		public virtual XdmValue getTypedValue()
		{
			XmlSchemaType type = navigator.SchemaInfo?.Validity == XmlSchemaValidity.Valid ? navigator.SchemaInfo.SchemaType : null;
			if (type is XmlSchemaComplexType complex && complex.Datatype == null)
			{
				if (complex.ContentType == XmlSchemaContentType.Empty)
				{
					return XdmEmptySequence.getInstance();
				}
				if (complex.ContentType == XmlSchemaContentType.ElementOnly)
				{
					throw new SaxonApiException("FOTY0012", "The element " + navigator.Name + " has element-only content and so no typed value", null);
				}
				type = null;
			}
			if (type != null)
			{
				// A complex type of simple content types its value by its built-in simple type.
				XmlSchemaType atomic = type is XmlSchemaComplexType ? XmlSchemaType.GetBuiltInSimpleType(type.TypeCode) : type;
				object value = Wmhelp.XPath2.XPath2Convert.GetTypedValue(navigator);
				if (value is global::System.Array list)
				{
					var items = new List<XdmItem>();
					foreach (object item in list)
					{
						items.Add(XdmAtomicValue.of(item, XdmAtomicValue.listItemType(atomic)));
					}
					return wrap(items);
				}
				return XdmAtomicValue.of(value, atomic);
			}
			switch (navigator.NodeType)
			{
				case XPathNodeType.Comment:
				case XPathNodeType.ProcessingInstruction:
				case XPathNodeType.Namespace:
					return new XdmAtomicValue(navigator.Value);
				default:
					return XdmAtomicValue.untyped(navigator.Value);
			}
		}

		// The node serialized: the markup of an element, a document, an attribute (name="value"), a comment or a
		// processing instruction; the text of a text node.
		public override string toString()
		{
			switch (navigator.NodeType)
			{
				case XPathNodeType.Text:
				case XPathNodeType.Whitespace:
				case XPathNodeType.SignificantWhitespace:
				case XPathNodeType.Namespace:
					return navigator.Value;
				default:
					return navigator.OuterXml;
			}
		}
	}
}
