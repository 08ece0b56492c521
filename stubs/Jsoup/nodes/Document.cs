// Replacement for jsoup's org.jsoup.nodes.Document (only the members the engine calls): the root
// element of a parsed document, whose tag name is "#root".
namespace org.jsoup.nodes
{
	public class Document : Element
	{
		private readonly string baseUri;

		internal Document(HtmlAgilityPack.HtmlNode root, string baseUri, bool xml) : base(root, xml)
		{
			this.baseUri = baseUri;
		}

		public override string tagName()
		{
			return "#root";
		}
	}
}
