/*
 * Reads an HTML stream, parses it with jsoup's XML parser, and flattens the node tree into an
 * ordered list of opening tags, text tags and closing tags. It then realigns that list against the
 * raw source text, so that closing tags and text come out in source order. Next it merges and
 * trims text tags, feeds each tag in turn to an OutputDocBuilder, and gives runs of ElementChar
 * elements a direction and charset taken from the ElementText around them. CSS found in style
 * elements is collected into globalCSSAttributes while tags are created, and applied by tag name
 * once extraction ends. parse drives the whole sequence; tags and globalCSSAttributes are filled
 * during it and never cleared here.
 */
using System;

namespace net.obteren.format.htm.parse
{
	/// <summary> Parses HTML into the document model. The parsed jsoup document is held in jDoc.
	/// </summary>
	public partial class HtmlParser : java.lang.Object, TemplateParser
	{
		/// <summary>
		/// Used only to warn when a text node is skipped because of its parent.
		/// </summary>
		private static readonly net.obteren.env.Logger log;
		/// <summary>
		/// Receives every tag in order from renderAllTags; getDocument returns the document it
		/// builds.
		/// </summary>
		private readonly OutputDocBuilder docBuilder;
		/// <summary>
		/// Flat ordered tag list: filled by extractTag, replaced by the realigned list from
		/// parseElementsFromTag, then pruned in place by renderAllTags before rendering.
		/// </summary>
		private java.util.List tags;
		/// <summary>
		/// Keys are the accepted tag names plus the "block" and "global" entries; each value lists
		/// the attribute names copied from an element. An element whose name is not a key is
		/// dropped by createTag and skipped by fixJsoupTags.
		/// </summary>
		private readonly java.util.Map tagAttributeMap;
		/// <summary>
		/// Maps a trimmed CSS selector to its property map, filled by parseCSS. applyGlobalCSS
		/// looks entries up by exact tag name, so only bare-name selectors such as "p" ever match,
		/// not ".x" or "div p".
		/// </summary>
		private readonly java.util.Map globalCSSAttributes;
		/// <summary>
		/// Text that jsoup places directly inside one of these parents is not turned into a text
		/// tag.
		/// </summary>
		private static readonly java.util.Set invalidTextNodeParents;
		/// <summary>
		/// Used both to decode the input stream and as the charset argument passed to jsoup.
		/// </summary>
		private readonly System.String encoding;
		private net.obteren.xmlreport.ProcessReport proc;
		/// <summary>
		/// The parsed document; set by parse and walked by extractTags.
		/// </summary>
		private org.jsoup.nodes.Document jDoc;

		/// <summary>
		/// A null encoding falls back to "utf-8". initLists must run here because createTag and
		/// fixJsoupTags look up every tag name in tagAttributeMap.
		/// </summary>
		public HtmlParser(net.obteren.document.DocHeader parentHdr, net.obteren.document.DocBody parentDoc, System.String encoding, bool useChildStyles)
		{
			docBuilder = new OutputDocBuilder(parentHdr, parentDoc, useChildStyles);
			tagAttributeMap = new java.util.HashMap();
			globalCSSAttributes = new java.util.HashMap();
			this.tags = new java.util.ArrayList();
			if (encoding == null)
				this.encoding = "utf-8";
			else
				this.encoding = encoding;
			initLists();
		}

		/// <summary>
		/// Builds with no parent header or body and with child styles enabled.
		/// </summary>
		public HtmlParser()
		{
			docBuilder = new OutputDocBuilder(null, null, true);
			tagAttributeMap = new java.util.HashMap();
			globalCSSAttributes = new java.util.HashMap();
			this.tags = new java.util.ArrayList();
			encoding = "utf-8";
			initLists();
		}

		/// <summary> Initialize the tag lists. This catalogues all the tags available.
		/// block: block level tags. global: attributes that always exist on tags. All others are tag names.
		/// </summary>
		private void initLists()
		{
			// The jsoup Document reports its tag name as "#root", so the empty "#root" entry lets
			// createTag keep the root as the first tag; fixJsoupTags relies on that slot. Names
			// missing from this map, e.g. "nav" or "article", make the element disappear, although
			// its children are still walked.
			tagAttributeMap.put("block", new string[]{"div", "h1", "h2", "h3", "h4", "h5", "h6", "p", "pre", "table", "td", "th"});
			tagAttributeMap.put("#root", new string[0]);
			// Checked on every element in createTag before the tag-specific list; "style" is also
			// split into separate CSS attributes there.
			tagAttributeMap.put("global", new string[]{"class", "hidden", "id", "lang", "style", "title"});
			tagAttributeMap.put("a", new string[]{"href", "hreflang", "name", "rel", "type"});
			tagAttributeMap.put("abbr", new string[0]);
			tagAttributeMap.put("acronym", new string[0]);
			tagAttributeMap.put("address", new string[0]);
			tagAttributeMap.put("applet", new string[]{"align", "alt", "download", "height", "hspace", "name", "shape", "target", "vspace", "width"});
			tagAttributeMap.put("area", new string[]{"alt", "coords", "download", "href", "hreflang", "rel", "shape", "target", "type"});
			tagAttributeMap.put("b", new string[0]);
			tagAttributeMap.put("base", new string[]{"href", "target"});
			tagAttributeMap.put("basefont", new string[]{"color", "face", "size"});
			tagAttributeMap.put("bdi", new string[0]);
			tagAttributeMap.put("bdo", new string[]{"dir"});
			tagAttributeMap.put("big", new string[0]);
			tagAttributeMap.put("blockquote", new string[0]);
			tagAttributeMap.put("body", new string[]{"alink", "background", "bgcolor", "link", "text", "vlink"});
			tagAttributeMap.put("br", new string[0]);
			tagAttributeMap.put("button", new string[]{"disabled", "name", "type", "value"});
			tagAttributeMap.put("caption", new string[]{"align"});
			tagAttributeMap.put("center", new string[0]);
			tagAttributeMap.put("cite", new string[0]);
			tagAttributeMap.put("code", new string[]{"em", "strong", "code", "samp", "kbd", "var"});
			tagAttributeMap.put("col", new string[]{"align", "char", "charoff", "span", "valign", "width"});
			tagAttributeMap.put("colgroup", new string[]{"align", "char", "charoff", "span", "valign", "width"});
			tagAttributeMap.put("data", new string[]{"value"});
			tagAttributeMap.put("dd", new string[0]);
			tagAttributeMap.put("del", new string[]{"cite", "datetime"});
			tagAttributeMap.put("dfn", new string[0]);
			tagAttributeMap.put("dir", new string[]{"compact"});
			tagAttributeMap.put("div", new string[]{"align"});
			tagAttributeMap.put("dl", new string[0]);
			tagAttributeMap.put("dt", new string[0]);
			tagAttributeMap.put("em", new string[]{"em", "strong", "code", "samp", "kbd", "var"});
			tagAttributeMap.put("fieldset", new string[0]);
			tagAttributeMap.put("font", new string[]{"color", "face", "size"});
			tagAttributeMap.put("form", new string[]{"accept", "action", "autocomplete", "name", "novalidate", "target"});
			tagAttributeMap.put("frame", new string[]{"frameborder", "marginheight", "marginwidth", "name", "noresize", "scrolling", "src"});
			tagAttributeMap.put("frameset", new string[]{"cols", "rows"});
			tagAttributeMap.put("h1", new string[]{"align"});
			tagAttributeMap.put("h2", new string[]{"align"});
			tagAttributeMap.put("h3", new string[]{"align"});
			tagAttributeMap.put("h4", new string[]{"align"});
			tagAttributeMap.put("h5", new string[]{"align"});
			tagAttributeMap.put("h6", new string[]{"align"});
			tagAttributeMap.put("head", new string[0]);
			tagAttributeMap.put("header", new string[]{"align", "noshade", "size", "width"});
			tagAttributeMap.put("html", new string[]{"xmlns"});
			tagAttributeMap.put("i", new string[0]);
			tagAttributeMap.put("iframe", new string[]{"align", "frameborder", "height", "longdesc", "marginheight", "marginwidth", "name", "scrolling", "srcdoc", "width"});
			tagAttributeMap.put("img", new string[]{"align", "alt", "border", "height", "hspace", "longdesc", "sizes", "src", "srcset", "vspace", "width"});
			tagAttributeMap.put("input", new string[]{"accept", "align", "alt", "autocomplete", "form", "height", "name", "size", "src", "type", "value", "width"});
			tagAttributeMap.put("ins", new string[]{"cite", "datetime"});
			tagAttributeMap.put("kbd", new string[]{"em", "strong", "code", "samp", "kbd", "var"});
			tagAttributeMap.put("label", new string[]{"for", "form"});
			tagAttributeMap.put("legend", new string[]{"align"});
			tagAttributeMap.put("li", new string[]{"type", "value"});
			tagAttributeMap.put("link", new string[]{"charset", "href", "hreflang", "rel", "sizes", "target", "type"});
			tagAttributeMap.put("map", new string[]{"name"});
			tagAttributeMap.put("menu", new string[]{"lable", "type"});
			tagAttributeMap.put("meta", new string[]{"charset", "content", "name"});
			tagAttributeMap.put("noframes", new string[0]);
			tagAttributeMap.put("noscript", new string[0]);
			tagAttributeMap.put("object", new string[]{"align", "border", "classid", "data", "form", "height", "hspace", "name", "standby", "type", "vspace", "width"});
			tagAttributeMap.put("ol", new string[]{"compact", "reversed", "start", "type"});
			tagAttributeMap.put("optgroup", new string[]{"disabled", "lable"});
			tagAttributeMap.put("option", new string[]{"disabled", "lable", "selected", "value"});
			tagAttributeMap.put("p", new string[]{"align"});
			tagAttributeMap.put("param", new string[]{"name", "type", "value", "valuetype"});
			tagAttributeMap.put("pre", new string[]{"width"});
			tagAttributeMap.put("q", new string[]{"cite"});
			tagAttributeMap.put("s", new string[0]);
			tagAttributeMap.put("samp", new string[]{"em", "strong", "code", "samp", "kbd", "var"});
			tagAttributeMap.put("script", new string[0]);
			tagAttributeMap.put("section", new string[0]);
			tagAttributeMap.put("small", new string[0]);
			tagAttributeMap.put("span", new string[0]);
			tagAttributeMap.put("strike", new string[0]);
			tagAttributeMap.put("strong", new string[]{"em", "strong", "code", "samp", "kbd", "var"});
			tagAttributeMap.put("style", new string[]{"type"});
			tagAttributeMap.put("sub", new string[0]);
			tagAttributeMap.put("sup", new string[0]);
			tagAttributeMap.put("table", new string[]{"align", "bgcolor", "border", "cellpadding", "cellspacing", "frame", "rules", "sortable", "width", "height", "summary"});
			tagAttributeMap.put("tbody", new string[]{"align", "char", "charoff", "valign"});
			tagAttributeMap.put("td", new string[]{"abbr", "align", "bgcolor", "char", "charoff", "colspan", "headers", "height", "nowrap", "rowspan", "valign", "width"});
			tagAttributeMap.put("textarea", new string[]{"cols", "disabled", "form", "name", "rows", "wrap"});
			tagAttributeMap.put("tfoot", new string[]{"align", "char", "charoff", "valign"});
			tagAttributeMap.put("th", new string[]{"abbr", "align", "bgcolor", "char", "charoff", "colspan", "headers", "height", "nowrap", "rowspan", "valign", "width"});
			tagAttributeMap.put("thead", new string[]{"align", "char", "charoff", "valign"});
			tagAttributeMap.put("title", new string[0]);
			tagAttributeMap.put("tr", new string[]{"align", "bgcolor", "char", "charoff", "valign", "height"});
			tagAttributeMap.put("tt", new string[0]);
			tagAttributeMap.put("u", new string[0]);
			tagAttributeMap.put("ul", new string[]{"compact", "type"});
			tagAttributeMap.put("var", new string[]{"em", "strong", "code", "samp", "kbd", "var"});
		}

		/// <summary> Replaces line breaks, tabs and non-breaking spaces with plain spaces.</summary>
		private System.String fixHtmlwhitespace(System.String txt)
		{
			// Spaces after a line break are removed first so indentation collapses. "a\n    b"
			// becomes "a\nb" and then "a b", but "\n\tb" keeps its tab at this step and ends as "
			// b" with two spaces. "\r\n" also becomes two spaces.
			txt = java.lang.String.instancehelper_replaceAll(txt, "\n +", "\n");
			txt = java.lang.String.instancehelper_replaceAll(txt, "\r +", "\r");
			txt = java.lang.String.instancehelper_replaceAll(txt, "\t", " ");
			// The contains checks only skip a regex pass when the character is absent; the result
			// is the same either way.
			if (java.lang.String.instancehelper_contains(txt, java.lang.CharSequence.Cast("\r")))
			{
				txt = java.lang.String.instancehelper_replaceAll(txt, "\r", " ");
			}
			if (java.lang.String.instancehelper_contains(txt, java.lang.CharSequence.Cast("\n")))
			{
				txt = java.lang.String.instancehelper_replaceAll(txt, "\n", " ");
			}
			if (java.lang.String.instancehelper_contains(txt, java.lang.CharSequence.Cast("\u00A0")))
			{
				txt = java.lang.String.instancehelper_replaceAll(txt, "\u00A0", " ");
			}
			return txt;
		}

		/// <summary>
		/// Splits on every '&gt;' and drops that character, without regard to quotes or comments,
		/// so each part is the text before a tag followed by "&lt;name attrs".
		/// "&lt;p&gt;Hi&lt;/p&gt;" gives "&lt;p", "Hi&lt;/p" and "". The final part is always
		/// added, so n '&gt;' characters give n+1 parts, and a '&gt;' inside an attribute value
		/// also splits.
		/// </summary>
		private java.util.List splitTags(System.String source)
		{
			java.util.ArrayList parts = new java.util.ArrayList();
			java.lang.StringBuilder current = new java.lang.StringBuilder();
			char[] chars = java.lang.String.instancehelper_toCharArray(source);
			int length = chars.Length;
			int index = 0;
			while (true)
			{
				if (index >= length)
				{
					break;
				}
				char ch = chars[index];
				if (ch == '>')
				{
					parts.add(current.toString());
					current = new java.lang.StringBuilder();
				}
				else
				{
					current.append(ch);
				}
				index++;
			}
			parts.add(current.toString());
			return parts;
		}

		/// <summary>
		/// Walks the source parts and the jsoup-derived tags together and builds a new list in
		/// source order. tagIndex starts at 1 to skip the "#root" tag that extractTag puts first.
		/// The loop ends as soon as either list runs out, so anything left on either side is not
		/// copied into the result.
		/// </summary>
		private java.util.ArrayList fixJsoupTags(java.util.List list, java.util.List parsedTags)
		{
			int listIndex = 0;
			int tagIndex = 1;
			java.util.ArrayList result = new java.util.ArrayList();
			while (true)
			{
				if (listIndex >= list.size() || tagIndex >= parsedTags.size())
				{
					break;
				}
				HtmlTag hTag = (HtmlTag) parsedTags.get(tagIndex);
				System.String source = (System.String) list.get(listIndex);
				// "Hi</p" splits into "Hi" and "/p", and "<p" into "" and "p". When a part holds
				// several '<', only the first two pieces are used.
				System.String[] lowLevelTags = java.lang.String.instancehelper_split(source, "<");
				if (lowLevelTags.Length < 2)
				{
					HtmlTag textTag = new HtmlTag("text", null);
					textTag.setText(lowLevelTags.Length != 0 ? lowLevelTags[0] : source);
					result.add(textTag);
					listIndex++;
				}
				else
				{
					// tagContent is the text before the tag; tagType is everything up to the '>',
					// e.g. "a href=\"x\"".
					System.String tagContent = lowLevelTags[0];
					System.String tagType = lowLevelTags[1];
					// Text before the tag is compared after whitespace and entity normalisation on
					// both sides, so "a&nbsp;b" in the source matches "a b" from jsoup. On a match
					// the parsed text tag is kept and the next parsed tag is used for the tag in
					// this part.
					if (java.lang.String.instancehelper_length(tagContent) > 0 && java.lang.String.instancehelper_equalsIgnoreCase(hTag.getName(), "text"))
					{
						System.String tagTextContent = fixHtmlwhitespaceAndSymbols(hTag.getText());
						System.String htmlTagContent = fixHtmlwhitespaceAndSymbols(tagContent);
						if (java.lang.String.instancehelper_equals(tagTextContent, htmlTagContent))
						{
							result.add(hTag);
							tagIndex++;
							if (tagIndex >= parsedTags.size())
							{
								break;
							}
							hTag = (HtmlTag) parsedTags.get(tagIndex);
						}
					}
					// For a closing tag, an unknown name is skipped without touching the parsed
					// list, because continue bypasses the tagIndex step. If the current parsed tag
					// is not the matching closing tag, a closing tag is made from the source and
					// the parsed tag stays current. Only a real match consumes both.
					if (java.lang.String.instancehelper_startsWith(tagType, "/"))
					{
						System.String closingName = java.lang.String.instancehelper_substring(tagType, 1);
						if (tagAttributeMap.get(closingName) == null)
						{
							listIndex++;
							continue;
						}
						if (!hTag.isClosing() || !java.lang.String.instancehelper_equals(java.lang.String.instancehelper_substring(tagType, 1), hTag.getName()))
						{
							HtmlTag closingTag = new HtmlTag(java.lang.String.instancehelper_substring(tagType, 1), null, true);
							result.add(closingTag);
							listIndex++;
							continue;
						}
						result.add(hTag);
						listIndex++;
					}
					else
					{
						// The name ends at the first space, and a trailing "/" marks a
						// self-closing tag. "br/" and "br /" both give "br"; "img src=x /" gives
						// "img" with selfClosingTag true.
						int endSpaceCheck = java.lang.String.instancehelper_indexOf(tagType, " ");
						System.String tagName = tagType;
						bool selfClosingTag = java.lang.String.instancehelper_endsWith(tagName, "/");
						if (selfClosingTag)
						{
							tagName = java.lang.String.instancehelper_substring(tagName, 0, java.lang.String.instancehelper_length(tagName) - 1);
						}
						if (endSpaceCheck > 0)
						{
							tagName = java.lang.String.instancehelper_substring(tagType, 0, endSpaceCheck);
						}
						// Unknown source tags are skipped without advancing the parsed list, since
						// createTag never made tags for them.
						if (tagAttributeMap.get(tagName) == null)
						{
							listIndex++;
							continue;
						}
						// A parsed closing tag met where the source has an opening tag is dropped:
						// only tagIndex moves, and the same source part is tried again against the
						// next parsed tag.
						if (hTag.isClosing())
						{
							tagIndex++;
							continue;
						}
						// On a name match the parsed tag is kept, and a self-closing source tag
						// gets a closing tag straight after it. On a mismatch, nothing is added,
						// tagIndex still advances below, and the same part is retried against the
						// next parsed tag.
						if (java.lang.String.instancehelper_equals(tagName, hTag.getName()))
						{
							result.add(hTag);
							if (selfClosingTag)
							{
								HtmlTag closingTag = new HtmlTag(hTag, true);
								result.add(closingTag);
							}
							listIndex++;
						}
					}
					tagIndex++;
				}
			}
			return result;
		}

		private System.String fixHtmlwhitespaceAndSymbols(System.String text)
		{
			// fixJsoupTags sends both sides of its text comparison through here, so "&amp;" in the
			// source equals "&" in jsoup's text.
			System.String result = fixHtmlwhitespace(text);
			// Literal "&nbsp;" is turned into a space before unescaping, because unescapeHtml4
			// would otherwise give U+00A0 after the whitespace pass has already run.
			if (java.lang.String.instancehelper_contains(result, java.lang.CharSequence.Cast("&nbsp;")))
			{
				result = java.lang.String.instancehelper_replaceAll(result, "&nbsp;", " ");
			}
			result = org.apache.commons.lang3.StringEscapeUtils.unescapeHtml4(result);
			return result;
		}

		public virtual void extractTags()
		{
			// getAllElements on a Document lists the document itself first, so the walk starts at
			// "#root" with no parent. Global CSS is applied only afterwards, so style elements
			// anywhere in the document are collected first. jDoc must already be set by parse.
			extractTag(jDoc.getAllElements().first(), null);
			applyGlobalCSS();
		}

		private java.util.ArrayList parseElementsFromTag(System.String source, java.util.List tags)
		{
			// When the whitespace-normalised source has no '>', the jsoup list is returned
			// unchanged; the cast holds because tags starts as an ArrayList.
			source = fixHtmlwhitespace(source);
			if (!java.lang.String.instancehelper_contains(source, java.lang.CharSequence.Cast(">")))
			{
				return (java.util.ArrayList) tags;
			}
			java.util.List parts = splitTags(source);
			return fixJsoupTags(parts, tags);
		}

		private void renderAllTags()
		{
			// First pass: empty text tags are removed, and a text tag that follows another text
			// tag is appended to it and removed. The index steps back after each removal so the
			// element that moves into that slot is checked too; text "a" then text "b" becomes one
			// text tag "ab".
			int a = 0;
			HtmlTag tag;
			while (true)
			{
				if (a >= this.tags.size())
				{
					break;
				}
				tag = (HtmlTag) this.tags.get(a);
				if (java.lang.String.instancehelper_equals(tag.getName(), "text"))
				{
					if (java.lang.String.instancehelper_length(tag.getText()) == 0)
					{
						this.tags.remove(a);
						a += - 1;
					}
					else if (a > 0)
					{
						HtmlTag anotherTagToCompare = (HtmlTag) this.tags.get(a - 1);
						if (java.lang.String.instancehelper_equals(anotherTagToCompare.getName(), "text"))
						{
							net.obteren.env.TRAP.trap();
							anotherTagToCompare.setText(new java.lang.StringBuilder().append(anotherTagToCompare.getText()).append(tag.getText()).toString());
							this.tags.remove(a);
							a += - 1;
						}
					}
				}
				a++;
			}
			// Second pass: depth holds the name of the latest open block-level tag and is cleared
			// by any block closing tag, since it is not a stack. Outside a block, whitespace-only
			// text is removed. Inside one, text is trimmed but keeps one leading and one trailing
			// whitespace character: "   hi  " becomes " hi ". The length > 1 check stops a lone "
			// " from being doubled.
			System.String depth = null;
			int i = 0;
			System.String s;
			while (true)
			{
				if (i >= this.tags.size())
				{
					break;
				}
				tag = (HtmlTag) this.tags.get(i);
				if (Tag.blockLevelTags.contains(tag.getName()))
				{
					if (!tag.isClosing())
					{
						depth = tag.getName();
					}
					else
					{
						depth = null;
					}
				}
				if (java.lang.String.instancehelper_equals(tag.getName(), "text"))
				{
					if (depth == null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(tag.getText())) == 0)
					{
						this.tags.remove(i);
						i += - 1;
					}
					else if (depth != null)
					{
						s = java.lang.String.instancehelper_trim(tag.getText());
						if (java.lang.String.instancehelper_length(s) != java.lang.String.instancehelper_length(tag.getText()))
						{
							if (java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(tag.getText(), 0)))
							{
								s = new java.lang.StringBuilder().append(java.lang.String.instancehelper_charAt(tag.getText(), 0)).append(s).toString();
							}
							if (java.lang.String.instancehelper_length(tag.getText()) > 1 && java.lang.Character.isWhitespace(java.lang.String.instancehelper_charAt(tag.getText(), java.lang.String.instancehelper_length(tag.getText()) - 1)))
							{
								s = new java.lang.StringBuilder().append(s).append(java.lang.String.instancehelper_charAt(tag.getText(), java.lang.String.instancehelper_length(tag.getText()) - 1)).toString();
							}
							tag.setText(s);
						}
					}
				}
				i++;
			}
			// Third pass: each tag is linked to the one before it, then rendered with its closing
			// flag.
			HtmlTag previousTag = null;
			java.util.Iterator tagIterator = this.tags.iterator();
			while (true)
			{
				if (!tagIterator.hasNext())
				{
					break;
				}
				tag = (HtmlTag) tagIterator.next();
				tag.setPrevious(previousTag);
				this.docBuilder.renderHtmlElement(tag, tag.isClosing());
				previousTag = tag;
			}
			// Fourth pass over the built body: ElementChar runs are collected along with the text
			// of the ElementText elements among them. When another element type arrives and both a
			// run and text exist, direction and region are worked out from that text and set on
			// every char in the run. If either is empty, both buffers are simply reset.
			java.util.ArrayList secquence = new java.util.ArrayList();
			java.lang.StringBuilder textData = new java.lang.StringBuilder();
			java.util.Iterator bodyIterator = this.docBuilder.getDocument().getBody().iterator();
			while (true)
			{
				if (!bodyIterator.hasNext())
				{
					break;
				}
				net.obteren.document.element.Element element = (net.obteren.document.element.Element) bodyIterator.next();
				if (element is net.obteren.document.element.ElementChar)
				{
					secquence.add((net.obteren.document.element.ElementChar) element);
				}
				else if (element is net.obteren.document.element.ElementText)
				{
					textData.append(((net.obteren.document.element.ElementText) element).getText());
				}
				else if (secquence.size() == 0 || textData.length() == 0)
				{
					secquence.clear();
					textData.delete(0, textData.length());
				}
				else
				{
					bool ltr = net.obteren.util.CharsetTranslate.getDirection(textData.toString());
					int charset = net.obteren.util.CharsetTranslate.getRegion(textData.toString(), ltr, null, "", "");
					java.util.Iterator charIterator = secquence.iterator();
					while (true)
					{
						if (!charIterator.hasNext())
						{
							break;
						}
						net.obteren.document.element.ElementChar current = (net.obteren.document.element.ElementChar) charIterator.next();
						// ltr is set only for right-to-left text or a non-zero charset, so other
						// chars keep their existing ltr value.
						if (!ltr || charset != 0)
						{
							current.ltr = java.lang.Boolean.valueOf(ltr);
						}
						current.setCharset(charset);
					}
					secquence.clear();
					textData.delete(0, textData.length());
				}
			}
			// Flushes a run that is still open when the body ends.
			if (textData.length() > 0 && secquence.size() > 0)
			{
				bool ltr = net.obteren.util.CharsetTranslate.getDirection(textData.toString());
				int charset = net.obteren.util.CharsetTranslate.getRegion(textData.toString(), ltr, null, "", "");
				java.util.Iterator charIterator = secquence.iterator();
				while (true)
				{
					if (!charIterator.hasNext())
					{
						break;
					}
					net.obteren.document.element.ElementChar current = (net.obteren.document.element.ElementChar) charIterator.next();
					if (!ltr || charset != 0)
					{
						current.ltr = java.lang.Boolean.valueOf(ltr);
					}
					current.setCharset(charset);
				}
			}
		}

		public virtual java.util.Map parseCSS(System.String css)
		{
			// Comments are removed non-greedily, CRLF becomes a space, and double spaces are
			// halved in one pass, so four spaces become two. Then each "}" ends a rule and "{"
			// separates the selectors from the declarations.
			css = java.lang.String.instancehelper_replaceAll(css, "/\\*.*?\\*/", "");
			css = java.lang.String.instancehelper_replaceAll(css, "\r\n", " ");
			css = java.lang.String.instancehelper_replaceAll(css, "  ", " ");
			css = java.lang.String.instancehelper_trim(css);
			System.String[] array = java.lang.String.instancehelper_split(css, "}");
			java.util.HashMap hashMap = new java.util.HashMap();
			// "h1, p { color: red; margin:0 }" gives properties {color=red, margin=0}.
			// globalCSSAttributes maps both "h1" and "p" to that same map instance, and the
			// returned map uses the key "h1, p", joined from the untrimmed selectors. A later rule
			// with the same selector replaces the earlier map instead of merging with it.
			for (int num = 0; num < array.Length; num++)
			{
				System.String value = array[num];
				java.util.HashMap properties = new java.util.HashMap();
				System.String[] ruleParts = java.lang.String.instancehelper_split(value, "\\{");
				if (ruleParts.Length >= 2)
				{
					System.String s = java.lang.String.instancehelper_trim(ruleParts[0]);
					System.String[] keys = java.lang.String.instancehelper_split(s, ",");
					System.String[] declarations = java.lang.String.instancehelper_split(java.lang.String.instancehelper_trim(ruleParts[1]), ";");
					for (int i = 0; i < declarations.Length; i++)
					{
						System.String key = declarations[i];
						System.String[] nameAndValue = java.lang.String.instancehelper_split(key, ":");
						if (nameAndValue.Length >= 2)
						{
							properties.put(java.lang.String.instancehelper_trim(nameAndValue[0]), java.lang.String.instancehelper_trim(nameAndValue[1]));
						}
					}
					for (int i = 0; i < keys.Length; i++)
					{
						globalCSSAttributes.put(java.lang.String.instancehelper_trim(keys[i]), properties);
					}
					System.String selectors = org.apache.commons.lang3.StringUtils.join(keys, ",");
					hashMap.put(selectors, properties);
				}
			}
			return hashMap;
		}

		private void inheritCssAttributes(HtmlTag node)
		{
			// Copies the parent's CSS attributes whose isInherited is true, but only when the name
			// is in this tag's allowed list and the tag lacks it. createTag runs parent first, so
			// values reach a grandchild through each level in between. The array lookup needs
			// node's name to be a key in tagAttributeMap.
			HtmlTag parent = node.getParent();
			if (parent != null)
			{
				java.util.Iterator iterator = parent.getCssAttributes(true).iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					TagAttribute attribute = (TagAttribute) iterator.next();
					bool inherited = attribute.isInherited();
					bool allowed = java.util.Arrays.asList((object[]) tagAttributeMap.get(node.getName())).contains(attribute.getName());
					bool present = node.hasAttribute(attribute.getName());
					if (inherited && allowed && !present)
					{
						node.addAttribute(attribute.getName(), attribute.getValue(), true);
					}
				}
			}
		}

		public virtual HtmlTag createTag(org.jsoup.nodes.Node node, HtmlTag parent)
		{
			HtmlTag htmlTag = null;
			if (node is org.jsoup.nodes.Element)
			{
				org.jsoup.nodes.Element element = (org.jsoup.nodes.Element) node;
				htmlTag = new HtmlTag(element.tagName(), parent);
				// An unknown element yields null. extractTag then passes null as the parent to its
				// children, so their text becomes text tags with no parent.
				if (!tagAttributeMap.containsKey(htmlTag.getName()))
				{
					return null;
				}
				// jsoup's attr returns "" for a missing attribute, so an attribute with an empty
				// value is treated as absent.
				System.String[] globals = (System.String[]) tagAttributeMap.get("global");
				for (int i = 0; i < globals.Length; i++)
				{
					System.String attrName = globals[i];
					if (!java.lang.String.instancehelper_equals(element.attr(attrName), ""))
					{
						if (java.lang.String.instancehelper_equals(attrName, "style"))
						{
							// style="color: red; font-size:12px" adds color=red and font-size=12px
							// as CSS attributes, and the raw style string as a plain one. Only
							// declarations with exactly one ':' are kept.
							System.String[] styles = java.lang.String.instancehelper_split(element.attr(attrName), ";");
							for (int j = 0; j < styles.Length; j++)
							{
								System.String[] keyValue = java.lang.String.instancehelper_split(styles[j], ":");
								if (keyValue.Length == 2)
								{
									htmlTag.addAttribute(java.lang.String.instancehelper_trim(keyValue[0]), java.lang.String.instancehelper_trim(keyValue[1]), true);
								}
							}
						}
						htmlTag.addAttribute(java.lang.String.instancehelper_trim(attrName), element.attr(attrName), false);
					}
				}
				System.String[] list = (System.String[]) tagAttributeMap.get(htmlTag.getName());
				for (int i = 0; i < list.Length; i++)
				{
					System.String item = list[i];
					if (!java.lang.String.instancehelper_equals(element.attr(item), ""))
					{
						htmlTag.addAttribute(java.lang.String.instancehelper_trim(item), element.attr(item), false);
					}
				}
				if (java.lang.String.instancehelper_equals(htmlTag.getName(), "style"))
				{
					// CSS comes from data(), or else from the concatenated text children. The text
					// is fed to parseCSS and then cleared, so a style element adds no text of its
					// own; the parsed rules live only in globalCSSAttributes.
					System.String style = element.data();
					if (net.obteren.util.StringUtils.isNullOrEmpty(style))
					{
						java.util.Iterator itor = element.childNodes().iterator();
						while (itor.hasNext())
						{
							org.jsoup.nodes.Node child = (org.jsoup.nodes.Node) itor.next();
							if (child is org.jsoup.nodes.TextNode)
							{
								style = new java.lang.StringBuilder().append(style).append(((org.jsoup.nodes.TextNode) child).text()).toString();
							}
						}
					}
					htmlTag.setText(style);
					parseCSS(htmlTag.getText());
					htmlTag.setText("");
				}
				// After every tag has received its attributes, have it inherit its parent's inheritable attributes if available.
				inheritCssAttributes(htmlTag);
				System.String name = htmlTag.getName();
				if (java.lang.String.instancehelper_equals(name, "h1") || java.lang.String.instancehelper_equals(name, "h2") || java.lang.String.instancehelper_equals(name, "h3") || java.lang.String.instancehelper_equals(name, "h4") || java.lang.String.instancehelper_equals(name, "h5") || java.lang.String.instancehelper_equals(name, "h6"))
				{
					// The digit after 'h' is the level: "h3" gives 3.
					htmlTag.setLevel(java.lang.Integer.parseInt(java.lang.String.instancehelper_substring(htmlTag.getName(), 1, 2)));
				}
			}
			else if (node is org.jsoup.nodes.TextNode)
			{
				// Text under no tag, e.g. below a dropped element, or under an accepted parent
				// becomes a text tag holding the raw whole text. Text under a parent in
				// invalidTextNodeParents is logged and null is returned.
				if (parent == null || !invalidTextNodeParents.contains(parent.getName()))
				{
					htmlTag = new HtmlTag("text", parent);
					htmlTag.setText(((org.jsoup.nodes.TextNode) node).getWholeText());
				}
				else if (invalidTextNodeParents.contains(parent.getName()))
				{
					log.warn(new java.lang.StringBuilder().append("Skipping adding text tag as it contains an invalid parent. Parent: ").append(parent.getName()).append("; Tag: ").append(((org.jsoup.nodes.TextNode) node).getWholeText()).toString());
				}
			}
			return htmlTag;
		}

		/// <summary> Go through each node recursively and collect the tags in order.</summary>
		private HtmlTag extractTag(org.jsoup.nodes.Node node, HtmlTag parent)
		{
			// Pre-order walk: a node's tag is added before its children, and its closing tag after
			// them.
			HtmlTag htmlTag = createTag(node, parent);
			if (htmlTag != null)
			{
				this.tags.add(htmlTag);
			}
			java.util.Iterator iterator = node.childNodes().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				org.jsoup.nodes.Node childNode = (org.jsoup.nodes.Node) iterator.next();
				// Text children made only of \r, \n and \t are skipped, but spaces count as
				// content, so "\n  " is kept.
				if (childNode is org.jsoup.nodes.TextNode)
				{
					System.String text = ((org.jsoup.nodes.TextNode) childNode).getWholeText();
					bool onlyLineBreaks = true;
					for (int i = 0; i < java.lang.String.instancehelper_length(text); i++)
					{
						if (java.lang.String.instancehelper_charAt(text, i) != '\r' && java.lang.String.instancehelper_charAt(text, i) != '\n' && java.lang.String.instancehelper_charAt(text, i) != '\t')
						{
							onlyLineBreaks = false;
							break;
						}
					}
					if (onlyLineBreaks)
					{
						continue;
					}
				}
				extractTag(childNode, htmlTag);
			}
			// A closing tag is added only when the node's serialised form ends with "</name>";
			// otherwise none is added. It gets a null parent.
			if (htmlTag != null && java.lang.String.instancehelper_endsWith(node.toString(), java.lang.String.format("</%s>", new object[] { htmlTag.getName() })))
			{
				this.tags.add(new HtmlTag(htmlTag.getName(), null, true));
			}
			return htmlTag;
		}

		/// <summary> Apply globalCSSAttributes to all the tags.</summary>
		private void applyGlobalCSS()
		{
			// Matches by exact tag name, and existing attributes win, including inline styles and
			// inherited values; entry values are stored through toString.
			java.util.Iterator iterator = this.tags.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				HtmlTag tag = (HtmlTag) iterator.next();
				if (globalCSSAttributes.get(tag.getName()) != null)
				{
					java.util.Iterator entries = ((java.util.Map) globalCSSAttributes.get(tag.getName())).entrySet().iterator();
					while (true)
					{
						if (!entries.hasNext())
						{
							break;
						}
						java.util.Map.Entry entry = (java.util.Map.Entry) entries.next();
						if (!tag.hasAttribute((System.String) entry.getKey()))
						{
							tag.addAttribute((System.String) entry.getKey(), java.lang.Object.instancehelper_toString(entry.getValue()), true);
						}
					}
				}
			}
		}

		private void printTag(HtmlTag tag)
		{
			// Prints with no line breaks and walks getChildren recursively, so it depends on each
			// HtmlTag's child list and not on the flat tags list.
			java.lang.System.@out.print(tag.toString());
			java.util.Iterator children = tag.getChildren().iterator();
			while (true)
			{
				if (!children.hasNext())
				{
					break;
				}
				HtmlTag childTag = (HtmlTag) children.next();
				printTag(childTag);
			}
		}

		private bool isSelfClosingTag(System.String tag)
		{
			// True for "<br/>" and "<img src=x />", false for "<br>".
			return java.lang.String.instancehelper_endsWith(tag, "/>");
		}

		public virtual void parse(java.io.InputStream file)
		{
			// source stays "" if reading fails, so the document is then built from an empty string
			// after the stack trace is printed.
			System.String source = "";
			try
			{
				source = org.apache.commons.io.IOUtils.toString(file, encoding);
				// jsoup's XML parser keeps tag names as written, so "<P>" does not match the "p"
				// key in tagAttributeMap and is dropped.
				jDoc = org.jsoup.Jsoup.parse(source, encoding, org.jsoup.parser.Parser.xmlParser());
			}
			catch (java.io.IOException ex)
			{
				ex.printStackTrace();
				jDoc = org.jsoup.Jsoup.parse(source, encoding, org.jsoup.parser.Parser.xmlParser());
			}
			// The order matters: extraction needs jDoc, realignment needs both the source and the
			// extracted tags, rendering needs the final list, and the document cleanups run only
			// after the builder completes.
			extractTags();
			this.tags = parseElementsFromTag(source, this.tags);
			renderAllTags();
			this.docBuilder.complete();
			this.docBuilder.getDocument().removeEndOfLines();
			this.docBuilder.getDocument().normalize();
			this.docBuilder.getDocument().removeRedundancies();
		}

		/// <summary> Cleans text tags received from jsoup</summary>
		private void cleanTextTag()
		{
			// Removes null entries and text tags made only of space characters, both from the flat
			// list and from each tag's children; text with tabs or line breaks is kept.
			java.util.Iterator iterator = this.tags.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				HtmlTag htmlTag = (HtmlTag) iterator.next();
				if (htmlTag == null)
				{
					iterator.remove();
				}
				else
				{
					if (java.lang.String.instancehelper_equals(htmlTag.getName(), "text"))
					{
						System.String str = java.lang.String.instancehelper_replace(htmlTag.getText(), java.lang.CharSequence.Cast(" "), java.lang.CharSequence.Cast(""));
						if (java.lang.String.instancehelper_equals(str, ""))
						{
							iterator.remove();
						}
					}
					java.util.Iterator childIterator = htmlTag.getChildren().iterator();
					while (true)
					{
						if (!childIterator.hasNext())
						{
							break;
						}
						HtmlTag childTag = (HtmlTag) childIterator.next();
						if (childTag == null)
						{
							childIterator.remove();
						}
						else if (java.lang.String.instancehelper_equals(childTag.getName(), "text"))
						{
							System.String textWithoutSpaces = java.lang.String.instancehelper_replace(childTag.getText(), java.lang.CharSequence.Cast(" "), java.lang.CharSequence.Cast(""));
							if (java.lang.String.instancehelper_equals(textWithoutSpaces, ""))
							{
								childIterator.remove();
							}
						}
					}
				}
			}
		}

		public virtual void printTags()
		{
			// Starts from the first tag, normally "#root", so the list must not be empty.
			printTag((HtmlTag) this.tags.get(0));
		}

		public virtual java.util.List getTagsDebug()
		{
			// Returns the live list, so changes made by the caller affect this parser.
			return this.tags;
		}

		public virtual java.util.Map getGlobalCSSAttributesDebug()
		{
			// Returns the live map that applyGlobalCSS reads.
			return globalCSSAttributes;
		}

		public virtual net.obteren.document.Document getDocument()
		{
			return this.docBuilder.getDocument();
		}

		public virtual net.obteren.xmlreport.ProcessReport getProc()
		{
			return this.proc;
		}

		public virtual void setProc(net.obteren.xmlreport.ProcessReport proc)
		{
			// Both constructors assign docBuilder, so the builder always gets the report's
			// properties here.
			this.proc = proc;
			if (this.docBuilder != null)
			{
				this.docBuilder.setProperties(proc.getProperties());
			}
		}

		/// <summary>
		/// Nothing is held open here; the stream given to parse is not closed by this class.
		/// </summary>
		public virtual void close()
		{
		}

		static HtmlParser()
		{
			log = net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<HtmlParser>.Value);
			// Text sitting directly in these parents, such as whitespace between table rows, is
			// dropped in createTag.
			invalidTextNodeParents = new java.util.HashSet(java.util.Arrays.asList(new string[] { "table", "thead", "tr", "title" }));
		}
	}
}
