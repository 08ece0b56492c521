// Replacement for Saxon's API over XPath2: net.sf.saxon.om.AbsolutePath, the path from the document node to a node.

using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;

namespace net.sf.saxon.om
{
	public sealed class AbsolutePath : java.lang.Object
	{
		private readonly string path;

		internal AbsolutePath(XPathNavigator node)
		{
			path = build(node);
		}

		// An XPath that selects the node, with each step's name tested by its namespace URI (no prefixes needed) and
		// its position among like siblings: /root[1]/*[local-name()='item' and namespace-uri()='urn:a'][2]/@id.
		private static string build(XPathNavigator node)
		{
			var steps = new List<string>();
			XPathNavigator step = node.Clone();
			while (step.NodeType != XPathNodeType.Root)
			{
				steps.Add(stepOf(step));
				if (!step.MoveToParent())
				{
					break;
				}
			}
			if (steps.Count == 0)
			{
				return "/";
			}
			var text = new StringBuilder();
			for (int i = steps.Count - 1; i >= 0; i--)
			{
				text.Append('/').Append(steps[i]);
			}
			return text.ToString();
		}

		private static string stepOf(XPathNavigator node)
		{
			switch (node.NodeType)
			{
				case XPathNodeType.Element:
					return nameTest(node) + "[" + position(node) + "]";
				case XPathNodeType.Attribute:
					return "@" + nameTest(node);
				case XPathNodeType.Namespace:
					return "namespace::node()[" + (node.LocalName.Length == 0 ? "not(name())" : "name()='" + node.LocalName + "'") + "]";
				case XPathNodeType.Comment:
					return "comment()[" + position(node) + "]";
				case XPathNodeType.ProcessingInstruction:
					return "processing-instruction(" + node.LocalName + ")[" + position(node) + "]";
				default:
					return "text()[" + position(node) + "]";
			}
		}

		private static string nameTest(XPathNavigator node)
		{
			if (node.NamespaceURI.Length == 0)
			{
				return node.LocalName;
			}
			return "*[local-name()='" + node.LocalName + "' and namespace-uri()='" + node.NamespaceURI.Replace("'", "''") + "']";
		}

		// The position among the preceding siblings of the same kind (and, for elements and processing
		// instructions, the same name), counting from 1.
		private static int position(XPathNavigator node)
		{
			int position = 1;
			XPathNavigator sibling = node.Clone();
			while (sibling.MoveToPrevious())
			{
				if (same(sibling, node))
				{
					position++;
				}
			}
			return position;
		}

		private static bool same(XPathNavigator a, XPathNavigator b)
		{
			if (isText(a.NodeType) && isText(b.NodeType))
			{
				return true;
			}
			return a.NodeType == b.NodeType && a.LocalName == b.LocalName && a.NamespaceURI == b.NamespaceURI;
		}

		private static bool isText(XPathNodeType type)
		{
			return type == XPathNodeType.Text || type == XPathNodeType.Whitespace || type == XPathNodeType.SignificantWhitespace;
		}

		public string getPathUsingUris()
		{
			return path;
		}

		public override string toString()
		{
			return path;
		}
	}
}
