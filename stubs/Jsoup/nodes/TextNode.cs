// Replacement for jsoup's org.jsoup.nodes.TextNode (only the members the engine calls).
namespace org.jsoup.nodes
{
	public class TextNode : Node
	{
		internal TextNode(HtmlAgilityPack.HtmlNode node, bool xml) : base(node, xml)
		{
		}

		/// <summary>
		/// The text as written, with character references decoded and white space kept.
		/// </summary>
		public virtual string getWholeText()
		{
			return HtmlAgilityPack.HtmlEntity.DeEntitize(((HtmlAgilityPack.HtmlTextNode)node).Text) ?? "";
		}

		/// <summary>
		/// The text with each run of white space made one space and the ends trimmed.
		/// </summary>
		public virtual string text()
		{
			return Element.normaliseWhitespace(getWholeText()).Trim();
		}
	}
}
