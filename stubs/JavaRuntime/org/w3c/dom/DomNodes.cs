// Replacement for the Java runtime (JDK): the DOM nodes that DocumentBuilder gives (not JDK types), each over its System.Xml node.

using System.Xml;

namespace org.w3c.dom
{
	/// <summary>
	/// wrap makes a new wrapper on each call, so a node fetched twice gives two objects that are
	/// equal by equals but not identical, where the JDK's DOM returns the same one.
	/// </summary>
	internal class DomNode : java.lang.Object, Node
	{
		internal readonly XmlNode node;

		internal DomNode(XmlNode node)
		{
			this.node = node;
		}

		internal static Node wrap(XmlNode node)
		{
			if (node == null)
			{
				return null;
			}
			if (node is XmlElement)
			{
				return new DomElement(node);
			}
			if (node is XmlDocument)
			{
				return new DomDocument((XmlDocument)node);
			}
			return new DomNode(node);
		}

		private string getNodeName()
		{
			switch (node.NodeType)
			{
				case XmlNodeType.Text:
					return "#text";
				case XmlNodeType.CDATA:
					return "#cdata-section";
				case XmlNodeType.Comment:
					return "#comment";
				case XmlNodeType.Document:
					return "#document";
			}
			// Whitespace nodes get System.Xml names such as #whitespace here, where the JDK's DOM
			// names them #text.
			return node.Name;
		}

		// Null for elements and documents, the value for attributes, text, comments and processing instructions.
		public string getNodeValue()
		{
			return node.NodeType == XmlNodeType.Element || node.NodeType == XmlNodeType.Document ? null : node.Value;
		}

		public string getTextContent()
		{
			return node.NodeType == XmlNodeType.Document ? null : node.InnerText;
		}

		public NamedNodeMap getAttributes()
		{
			return node.Attributes == null ? null : new DomNamedNodeMap(node.Attributes);
		}

		public override bool equals(object obj)
		{
			return obj is DomNode other && ReferenceEquals(other.node, node);
		}

		public override int hashCode()
		{
			return global::System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(node);
		}

		public override string toString()
		{
			return "[" + getNodeName() + ": " + getNodeValue() + "]";
		}
	}

	internal sealed class DomElement : DomNode, Element
	{
		internal DomElement(XmlNode node)
			: base(node)
		{
		}

		public NodeList getElementsByTagName(string name)
		{
			return new DomNodeList(((XmlElement)node).GetElementsByTagName(name));
		}
	}

	internal sealed class DomDocument : DomNode, Document
	{
		internal DomDocument(XmlDocument document)
			: base(document)
		{
		}

		public Element getDocumentElement()
		{
			return (Element)wrap(((XmlDocument)node).DocumentElement);
		}
	}

	internal sealed class DomNodeList : java.lang.Object, NodeList
	{
		private readonly XmlNodeList list;

		internal DomNodeList(XmlNodeList list)
		{
			this.list = list;
		}

		public int getLength()
		{
			return list.Count;
		}

		public Node item(int index)
		{
			return index >= 0 && index < list.Count ? DomNode.wrap(list[index]) : null;
		}
	}

	internal sealed class DomNamedNodeMap : java.lang.Object, NamedNodeMap
	{
		private readonly XmlAttributeCollection attributes;

		internal DomNamedNodeMap(XmlAttributeCollection attributes)
		{
			this.attributes = attributes;
		}

		public Node getNamedItem(string name)
		{
			return DomNode.wrap(attributes[name]);
		}
	}
}
