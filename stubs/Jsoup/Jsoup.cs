// Replacement for jsoup's entry point org.jsoup.Jsoup (only the members the engine calls): the
// markup is parsed by HtmlAgilityPack and handed back as org.jsoup.nodes.* nodes.
namespace org.jsoup
{
	public class Jsoup : java.lang.Object
	{
		/// <summary>
		/// Parses html into a Document. baseUri is kept as the document's location only; parser
		/// chooses the XML or HTML rules (see org.jsoup.parser.Parser).
		/// </summary>
		public static org.jsoup.nodes.Document parse(string html, string baseUri, org.jsoup.parser.Parser parser)
		{
			return parser.parseInput(html, baseUri);
		}
	}
}
