// Replacement for jsoup's org.jsoup.nodes.Node (only the members the engine calls), over a node
// that HtmlAgilityPack parsed. Comments, declarations and processing instructions are plain Nodes.
namespace org.jsoup.nodes
{
	public class Node : java.lang.Object
	{
		internal readonly HtmlAgilityPack.HtmlNode node;

		internal readonly bool xml;

		private java.util.List children;

		internal Node(HtmlAgilityPack.HtmlNode node, bool xml)
		{
			this.node = node;
			this.xml = xml;
		}

		/// <summary>
		/// The node for a parsed HtmlAgilityPack node: an Element, a TextNode or a plain Node.
		/// </summary>
		internal static Node wrap(HtmlAgilityPack.HtmlNode node, bool xml)
		{
			switch (node.NodeType)
			{
				case HtmlAgilityPack.HtmlNodeType.Element:
					return new Element(node, xml);
				case HtmlAgilityPack.HtmlNodeType.Text:
					return new TextNode(node, xml);
				default:
					return new Node(node, xml);
			}
		}

		/// <summary>
		/// The child nodes in document order (the same list on each call).
		/// </summary>
		public virtual java.util.List childNodes()
		{
			if (children == null)
			{
				children = new java.util.ArrayList();
				foreach (var child in node.ChildNodes)
				{
					children.add(wrap(child, xml));
				}
			}
			return children;
		}

		/// <summary>
		/// The node's markup (outer HTML).
		/// </summary>
		public virtual string outerHtml()
		{
			return node.OuterHtml;
		}

		public override string toString()
		{
			return outerHtml();
		}
	}
}
