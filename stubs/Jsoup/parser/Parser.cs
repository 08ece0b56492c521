// Replacement for jsoup's org.jsoup.parser.Parser (only the members the engine calls). Both parsers
// read the markup with HtmlAgilityPack. The XML parser keeps tag names as written and gives no
// element the HTML "may have no end tag" treatment except the void elements that can hold nothing
// (br, img, hr, input, meta, link, ...); the HTML parser lower-cases tag names.
namespace org.jsoup.parser
{
	public class Parser : java.lang.Object
	{
		private readonly bool xml;

		private Parser(bool xml)
		{
			this.xml = xml;
		}

		public static Parser xmlParser()
		{
			return new Parser(true);
		}

		internal virtual org.jsoup.nodes.Document parseInput(string html, string baseUri)
		{
			var doc = new HtmlAgilityPack.HtmlDocument();
			doc.OptionCheckSyntax = false;
			doc.OptionFixNestedTags = false;
			doc.OptionAutoCloseOnEnd = true;
			doc.OptionUseIdAttribute = false;
			lock (HtmlAgilityPack.HtmlNode.ElementsFlags)
			{
				// HtmlAgilityPack closes an open <p> when the next one starts and treats <option> and
				// <form> as overlapping; jsoup's tree follows the markup as written, so these rules
				// are dropped while this document is read.
				var saved = new System.Collections.Generic.Dictionary<string, HtmlAgilityPack.HtmlElementFlag>(HtmlAgilityPack.HtmlNode.ElementsFlags);
				try
				{
					foreach (var name in new[] { "p", "option", "form" })
					{
						HtmlAgilityPack.HtmlNode.ElementsFlags.Remove(name);
					}
					doc.LoadHtml(html ?? "");
				}
				finally
				{
					HtmlAgilityPack.HtmlNode.ElementsFlags.Clear();
					foreach (var pair in saved)
					{
						HtmlAgilityPack.HtmlNode.ElementsFlags[pair.Key] = pair.Value;
					}
				}
			}
			return new org.jsoup.nodes.Document(doc.DocumentNode, baseUri, xml);
		}
	}
}
