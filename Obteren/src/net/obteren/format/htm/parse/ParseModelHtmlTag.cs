/*
 * Turns the raw text of one tag into typed tag objects, and holds the state every tag shares: a
 * name, a parsed attribute collection, a CSS attribute collection and a nesting level. CreateTag
 * first splits the text at the first space into a name and attribute text and notes a trailing
 * slash. It then tests the name against processing-instruction, comment and declaration prefixes,
 * a fixed set of element names and their slash-prefixed closing forms, and finally the static
 * excluded-name list that the static constructor fills. Every path returns a two-slot array, so
 * one call can give both the open and the close tag of a self-closing element. Subclasses pass a
 * name and attribute text to the protected constructor, which builds the attribute collection with
 * the new tag as its owner and makes sure a CSS collection exists.
 */
using System;

namespace net.obteren.format.htm.parse
{
	/// <summary>
	/// Abstract base for every tag kind that CreateTag returns; its arrays are typed to this class,
	/// so callers work through the accessors defined here.
	/// </summary>
	[Serializable]
	internal abstract class ParseModelHtmlTag : HtmlElement
	{
		/// <summary>
		/// Lower-case element names that CreateTag turns into excluded open or close tags instead
		/// of null; filled once by the static constructor and only read afterwards through
		/// isExcludedTag, using a linear contains lookup shared by all instances.
		/// </summary>
		private static global::java.util.List excludedTags;

		/// <summary>
		/// Set only by the protected constructor from whatever the subclass passes, and returned
		/// unchanged by getTagName.
		/// </summary>
		private string tagName;

		/// <summary>
		/// Built by the string constructor even when the attribute text is null; the serialization
		/// constructor does not assign it here, which is why the attribute lookups still check for
		/// null.
		/// </summary>
		private HtmlTagAttributeCollection attributes;

		/// <summary>
		/// Kept non-null by the string constructor and by setCssAttributes, which swaps a null
		/// argument for an empty collection.
		/// </summary>
		private CssAttributeCollection cssAttributes;

		/// <summary>
		/// Depth stored for callers through setNestingLevel; nothing in this class computes it, and
		/// it starts at 0.
		/// </summary>
		private int nestingLevel;

		/// <summary>
		/// Strips one leading slash and lower-cases before the lookup, so "/SCRIPT", "Script" and
		/// "script" all match "script", while "//script" becomes "/script" and does not match; an
		/// empty string matches nothing because the list has no empty entry.
		/// </summary>
		private static bool isExcludedTag(string tag)
		{
			string name = global::java.lang.String.instancehelper_substring(tag, 0);
			if (global::java.lang.String.instancehelper_startsWith(tag, "/"))
			{
				name = global::java.lang.String.instancehelper_substring(tag, 1);
			}
			name = global::java.lang.String.instancehelper_toLowerCase(name);
			return excludedTags.contains(name);
		}

		/// <summary>
		/// Names only match when tagText leaves out the angle brackets, since it is compared with
		/// forms such as "div", "/div" and "!--". Slot 0 holds the main tag, or null when the name
		/// is unknown; slot 1 holds a matching close tag only for a self-closing paired element, so
		/// callers must handle null in both slots.
		/// </summary>
		public static ParseModelHtmlTag[] CreateTag(string tagText)
		{
			string name = tagText;
			string attributeText = null;
			bool selfClosing = false;
			// Only the first plain space splits the text; a tab or newline does not, so
			// "div\tclass=x" keeps the whole text as the name, matches no element and ends as
			// {null, null}.
			int spaceIndex = global::java.lang.String.instancehelper_indexOf(tagText, ' ');
			if (spaceIndex != -1)
			{
				name = global::java.lang.String.instancehelper_substring(tagText, 0, spaceIndex);
				// Text ending in its only space leaves the attribute text null: for "p ",
				// spaceIndex is 1 and 2 < 2 is false.
				if (spaceIndex + 1 < global::java.lang.String.instancehelper_length(tagText))
				{
					attributeText = global::java.lang.String.instancehelper_substring(tagText, spaceIndex + 1);
					// Self-closing is judged on the whole text here, and the slash is cut from the
					// attribute text: `img src="x.png" /` gives name "img", attribute text
					// `src="x.png" ` with its trailing space kept, and selfClosing true.
					if (global::java.lang.String.instancehelper_endsWith(tagText, "/"))
					{
						selfClosing = true;
						attributeText = global::java.lang.String.instancehelper_substring(attributeText, 0, global::java.lang.String.instancehelper_length(attributeText) - 1);
					}
					// Attribute text shorter than three characters or without '=' is dropped:
					// "a=b" has length 3 and is kept, while "x=" and "checked" both become null.
					if (global::java.lang.String.instancehelper_length(attributeText) < 3 || global::java.lang.String.instancehelper_indexOf(attributeText, '=') == -1)
					{
						attributeText = null;
					}
				}
			}
			else if (global::java.lang.String.instancehelper_indexOf(tagText, '/') > 0)
			{
				// Without a space, a slash after the first character marks self-closing, so "br/"
				// gives name "br" and "div/" gives name "div". A leading slash, as in "/div", is
				// at index 0 and fails the > 0 test, so closing names keep their slash.
				selfClosing = true;
				name = global::java.lang.String.instancehelper_substring(tagText, 0, global::java.lang.String.instancehelper_indexOf(tagText, '/'));
			}

			// The prefix tests come before the exact names and receive only the name part, so
			// "!DOCTYPE html" gives a declaration tag built from "!DOCTYPE", and the text after
			// the first space is not passed on. "!--" must be tested before "!" because every
			// comment name also starts with "!".
			if (global::java.lang.String.instancehelper_startsWith(name, "?"))
			{
				return new ParseModelHtmlTag[] { new SgmlProcessingInstructionTag(name), null };
			}
			if (global::java.lang.String.instancehelper_startsWith(name, "!--"))
			{
				return new ParseModelHtmlTag[] { new HtmlCommentTag(name), null };
			}
			if (global::java.lang.String.instancehelper_startsWith(name, "!"))
			{
				return new ParseModelHtmlTag[] { new SgmlDeclarationTag(name), null };
			}
			// The name is compared without regard to case, and the root tag gets no attribute text
			// and no close partner.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "#root"))
			{
				return new ParseModelHtmlTag[] { new HtmlRootTag(), null };
			}

			ParseModelHtmlTag[] tags;
			// Each paired element follows the same pattern: the open tag gets the attribute text,
			// and on selfClosing slot 1 gets its close tag. "div/" yields [div open, div close]
			// and "DIV class=x" yields [div open, null]. These are exact comparisons that ignore
			// case, so their order does not change the result.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "html"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlDocRootOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlDocRootCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "a"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlAnchorOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlAnchorCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "abbr"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlAbbrOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlAbbrCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "acronym"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlAcronymOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlAcronymCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "address"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlAddressOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlAddressCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "big"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlBigOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlBigCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "body"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlBodyOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlBodyCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "b"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlBoldOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlBoldCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "caption"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlCaptionOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlCaptionCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "cite"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlCiteOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlCiteCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "code"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlCodeOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlCodeCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "div"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlDivOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlDivCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "dd"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlDefnDescOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlDefnDescCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "dfn"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlDefnOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlDefnCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "dt"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlDefnTermOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlDefnTermCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "em"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlEmphasisOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlEmphasisCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "font"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlFontOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlFontCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "h1"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlH1OpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlH1CloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "h2"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlH2OpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlH2CloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "h3"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlH3OpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlH3CloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "h4"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlH4OpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlH4CloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "h5"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlH5OpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlH5CloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "h6"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlH6OpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlH6CloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "i"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlItalicOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlItalicCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "kbd"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlKbdOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlKbdCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "li"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlListItemOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlListItemCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "ol"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlOrderedListOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlOrderedListCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "p"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlParaOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlParaCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "pre"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlPreOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlPreCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "q"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlQuoteOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlQuoteCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "samp"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlSampOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlSampCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "small"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlSmallOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlSmallCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "span"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlSpanOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlSpanCloseTag();
				}
				return tags;
			}
			// "s" is matched as another spelling, so both names produce the same strike tag.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "strike") || global::java.lang.String.instancehelper_equalsIgnoreCase(name, "s"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlStrikeOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlStrikeCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "strong"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlStrongOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlStrongCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "sub"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlSubscriptOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlSubscriptCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "sup"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlSuperscriptOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlSuperscriptCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "td"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlTableCellOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlTableCellCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "th"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlTableHeadCellOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlTableHeadCellCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "tr"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlTableRowOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlTableRowCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "table"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlTableOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlTableCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "tt"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlTeletypeOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlTeletypeCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "u"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlUnderlineOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlUnderlineCloseTag();
				}
				return tags;
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "ul"))
			{
				tags = new ParseModelHtmlTag[] { new HtmlUnorderedListOpenTag(attributeText), null };
				if (selfClosing)
				{
					tags[1] = new HtmlUnorderedListCloseTag();
				}
				return tags;
			}
			// br and img never fill slot 1, even when self-closing, so `img src="x.png" /` returns
			// a single image tag with the attribute text.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "br"))
			{
				return new ParseModelHtmlTag[] { new HtmlBreakTag(attributeText), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "img"))
			{
				return new ParseModelHtmlTag[] { new HtmlImageTag(attributeText), null };
			}
			// Closing names keep their leading slash and get no attribute text, so "/div id=x"
			// discards "id=x". Names with no branch here, such as "/br" or "/img", fall through to
			// the excluded check.
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/html"))
			{
				return new ParseModelHtmlTag[] { new HtmlDocRootCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/a"))
			{
				return new ParseModelHtmlTag[] { new HtmlAnchorCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/abbr"))
			{
				return new ParseModelHtmlTag[] { new HtmlAbbrCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/acronym"))
			{
				return new ParseModelHtmlTag[] { new HtmlAcronymCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/address"))
			{
				return new ParseModelHtmlTag[] { new HtmlAddressCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/big"))
			{
				return new ParseModelHtmlTag[] { new HtmlBigCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/body"))
			{
				return new ParseModelHtmlTag[] { new HtmlBodyCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/b"))
			{
				return new ParseModelHtmlTag[] { new HtmlBoldCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/caption"))
			{
				return new ParseModelHtmlTag[] { new HtmlCaptionCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/cite"))
			{
				return new ParseModelHtmlTag[] { new HtmlCiteCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/code"))
			{
				return new ParseModelHtmlTag[] { new HtmlCodeCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/div"))
			{
				return new ParseModelHtmlTag[] { new HtmlDivCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/dd"))
			{
				return new ParseModelHtmlTag[] { new HtmlDefnDescCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/dfn"))
			{
				return new ParseModelHtmlTag[] { new HtmlDefnCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/dt"))
			{
				return new ParseModelHtmlTag[] { new HtmlDefnTermCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/em"))
			{
				return new ParseModelHtmlTag[] { new HtmlEmphasisCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/font"))
			{
				return new ParseModelHtmlTag[] { new HtmlFontCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/h1"))
			{
				return new ParseModelHtmlTag[] { new HtmlH1CloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/h2"))
			{
				return new ParseModelHtmlTag[] { new HtmlH2CloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/h3"))
			{
				return new ParseModelHtmlTag[] { new HtmlH3CloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/h4"))
			{
				return new ParseModelHtmlTag[] { new HtmlH4CloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/h5"))
			{
				return new ParseModelHtmlTag[] { new HtmlH5CloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/h6"))
			{
				return new ParseModelHtmlTag[] { new HtmlH6CloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/i"))
			{
				return new ParseModelHtmlTag[] { new HtmlItalicCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/kbd"))
			{
				return new ParseModelHtmlTag[] { new HtmlKbdCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/li"))
			{
				return new ParseModelHtmlTag[] { new HtmlListItemCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/ol"))
			{
				return new ParseModelHtmlTag[] { new HtmlOrderedListCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/p"))
			{
				return new ParseModelHtmlTag[] { new HtmlParaCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/pre"))
			{
				return new ParseModelHtmlTag[] { new HtmlPreCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/q"))
			{
				return new ParseModelHtmlTag[] { new HtmlQuoteCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/samp"))
			{
				return new ParseModelHtmlTag[] { new HtmlSampCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/small"))
			{
				return new ParseModelHtmlTag[] { new HtmlSmallCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/span"))
			{
				return new ParseModelHtmlTag[] { new HtmlSpanCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/strike") || global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/s"))
			{
				return new ParseModelHtmlTag[] { new HtmlStrikeCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/strong"))
			{
				return new ParseModelHtmlTag[] { new HtmlStrongCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/sub"))
			{
				return new ParseModelHtmlTag[] { new HtmlSubscriptCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/sup"))
			{
				return new ParseModelHtmlTag[] { new HtmlSuperscriptCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/th"))
			{
				return new ParseModelHtmlTag[] { new HtmlTableHeadCellCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/td"))
			{
				return new ParseModelHtmlTag[] { new HtmlTableCellCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/tr"))
			{
				return new ParseModelHtmlTag[] { new HtmlTableRowCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/table"))
			{
				return new ParseModelHtmlTag[] { new HtmlTableCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/tt"))
			{
				return new ParseModelHtmlTag[] { new HtmlTeletypeCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/u"))
			{
				return new ParseModelHtmlTag[] { new HtmlUnderlineCloseTag(), null };
			}
			if (global::java.lang.String.instancehelper_equalsIgnoreCase(name, "/ul"))
			{
				return new ParseModelHtmlTag[] { new HtmlUnorderedListCloseTag(), null };
			}
			// Names that matched nothing above are trimmed and checked against the excluded list:
			// "/Script" gives an excluded close tag named "script", and "STYLE" gives an excluded
			// open tag named "style".
			if (ParseModelHtmlTag.isExcludedTag(global::java.lang.String.instancehelper_trim(name)))
			{
				if (global::java.lang.String.instancehelper_startsWith(name, "/"))
				{
					// The stored name has its slash removed and is trimmed and lower-cased, so it
					// equals the name that the matching excluded open tag stores.
					return new ParseModelHtmlTag[]
					{
						new HtmlExcludedCloseTag(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(global::java.lang.String.instancehelper_substring(name, 1)))),
						null
					};
				}
				// Excluded names never fill slot 1, so "script/" returns only an excluded open tag
				// even though selfClosing is true.
				return new ParseModelHtmlTag[]
				{
					new HtmlExcludedOpenTag(global::java.lang.String.instancehelper_toLowerCase(global::java.lang.String.instancehelper_trim(name))),
					null
				};
			}
			// Unlisted names such as "hr" or "input", empty text and names spoiled by other
			// whitespace all end here with both slots null.
			return new ParseModelHtmlTag[]
			{
				null,
				null
			};
		}

		public virtual int getNestingLevel()
		{
			return this.nestingLevel;
		}

		/// <summary>
		/// No range check is done; any int, including a negative one, is stored as given.
		/// </summary>
		public virtual void setNestingLevel(int level)
		{
			this.nestingLevel = level;
		}

		public virtual string getTagName()
		{
			return this.tagName;
		}

		public virtual HtmlTagAttributeCollection getAttributes()
		{
			return this.attributes;
		}

		/// <summary>
		/// True only when the collection exists and its lookup returns an attribute; how names are
		/// matched, including case, is left to the collection.
		/// </summary>
		public virtual bool hasAttribute(string name)
		{
			return this.attributes != null && this.attributes.getAttribute(name) != null;
		}

		/// <summary>
		/// Follows the same rule as hasAttribute, so hasAttribute(n) always equals getAttribute(n)
		/// != null, and a missing collection or a missing name both give null.
		/// </summary>
		public virtual HtmlTagAttribute getAttribute(string name)
		{
			HtmlTagAttribute result;
			if (this.attributes == null)
			{
				result = null;
			}
			else
			{
				result = this.attributes.getAttribute(name);
			}
			return result;
		}

		public virtual CssAttributeCollection getCssAttributes()
		{
			return this.cssAttributes;
		}

		/// <summary>
		/// A null argument is replaced by a new empty collection; a non-null argument is stored as
		/// the same reference, so later changes made through the caller's reference show up on this
		/// tag.
		/// </summary>
		public virtual void setCssAttributes(CssAttributeCollection value)
		{
			if (value == null)
			{
				this.cssAttributes = new CssAttributeCollection();
			}
			else
			{
				this.cssAttributes = value;
			}
		}

		/// <summary>
		/// Passes this to the attribute collection so the collection has its owning tag, and passes
		/// the attribute text as received, which CreateTag leaves null when it found none or
		/// dropped it. The CSS collection is created only when none is set, so one that is already
		/// present is kept.
		/// </summary>
		protected internal ParseModelHtmlTag(string tagName, string attributeText)
		{
			this.tagName = tagName;
			this.attributes = new HtmlTagAttributeCollection(attributeText, this);
			if (this.cssAttributes == null)
			{
				this.cssAttributes = new CssAttributeCollection();
			}
		}

		/// <summary>
		/// Runs once before the class is first used; entries must stay lower-case, because
		/// isExcludedTag lower-cases the name before the lookup and a mixed-case entry would never
		/// match.
		/// </summary>
		static ParseModelHtmlTag()
		{
			ParseModelHtmlTag.excludedTags = new global::java.util.ArrayList();
			ParseModelHtmlTag.excludedTags.add("applet");
			ParseModelHtmlTag.excludedTags.add("button");
			ParseModelHtmlTag.excludedTags.add("fieldset");
			ParseModelHtmlTag.excludedTags.add("form");
			ParseModelHtmlTag.excludedTags.add("frameset");
			ParseModelHtmlTag.excludedTags.add("head");
			ParseModelHtmlTag.excludedTags.add("iframe");
			ParseModelHtmlTag.excludedTags.add("label");
			ParseModelHtmlTag.excludedTags.add("legend");
			ParseModelHtmlTag.excludedTags.add("object");
			ParseModelHtmlTag.excludedTags.add("optgroup");
			ParseModelHtmlTag.excludedTags.add("option");
			ParseModelHtmlTag.excludedTags.add("select");
			ParseModelHtmlTag.excludedTags.add("script");
			ParseModelHtmlTag.excludedTags.add("style");
			ParseModelHtmlTag.excludedTags.add("textarea");
			ParseModelHtmlTag.excludedTags.add("var");
		}

		// Class initialisation (the IKVM static-init hook callers trigger).
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Protected | global::IKVM.Attributes.Modifiers.Static)]
		protected internal static void __clinit()
		{
		}

		/// <summary>
		/// Hands the data to the base class and assigns none of this class's fields here, so
		/// tagName, attributes and cssAttributes stay null and nestingLevel stays 0 unless the base
		/// class or a subclass restores them.
		/// </summary>
		protected ParseModelHtmlTag(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}
}
