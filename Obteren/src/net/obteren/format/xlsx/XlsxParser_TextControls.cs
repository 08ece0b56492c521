/*
 * Handlers for workbook parts: they copy the core properties' author, description and keywords
 * into the document header, apply run properties (bold, italic, colour, font, family, charset) to
 * the current character or font state, and collect each comments part into a map from cell
 * reference to author and text. The parser calls startElement, addText and endElement on them, and
 * several install the control map for their children through setProcessControl. They share state
 * through parser fields: fontOn links the font handlers, and commentAuthors, commentsOn,
 * commentRef and commentText link the comment handlers. Authors are resolved by position, so a
 * comment can name only authors whose elements ended before it started.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;

namespace net.obteren.format.xlsx
{
	/// <summary>
	/// The controls of the document properties (author, description, keywords), of the run
	/// properties of shared and inline strings (b, i, color, rFont, family, charset) and of the
	/// comments parts (authors and comments with their text).
	/// </summary>
	public partial class XlsxParser
	{
		// ---- document properties ----

		internal class CorePropertiesControl : XlsxControl
		{
			internal CorePropertiesControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Installs the core-properties control map so that the author, description and
				// keywords children reach their own handlers.
				parser.setProcessControl(parser.corePropertiesMap);
			}
		}

		/// <summary>The author (dc:creator); its text may come in pieces.</summary>
		internal class AuthorControl : XlsxControl
		{
			internal AuthorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				// Each text piece is appended to whatever author the header already holds, so text
				// split across calls joins into one value.
				DocHeader hdr = parser.doc.getHeader();
				hdr.setAuthor(new java.lang.StringBuilder().append(hdr.getAuthor()).append(text).toString());
			}
		}

		internal class DescriptionControl : XlsxControl
		{
			internal DescriptionControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				DocHeader hdr = parser.doc.getHeader();
				hdr.setDescription(new java.lang.StringBuilder().append(hdr.getDescription()).append(text).toString());
			}
		}

		internal class KeywordsControl : XlsxControl
		{
			internal KeywordsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				DocHeader hdr = parser.doc.getHeader();
				hdr.setKeywords(new java.lang.StringBuilder().append(hdr.getKeywords()).append(text).toString());
			}
		}

		// ---- run properties of a string's runs ----

		internal class bControl : XlsxControl
		{
			internal bControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The val attribute is passed through isTrue, and the result sets bold on the
				// current character properties.
				parser.posOn().charOn.setBold(new ToggleProp(parser.isTrue(attributes.getValue("val"))));
			}
		}

		internal class iControl : XlsxControl
		{
			internal iControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.posOn().charOn.setItalic(new ToggleProp(parser.isTrue(attributes.getValue("val"))));
			}
		}

		internal class colorControl : XlsxControl
		{
			internal colorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// When readColor returns null, the run colour is left unchanged.
				ColorProperty color = readColor(attributes);
				if (color != null)
				{
					// A colour found through the workbook's indexed palette is used in place of
					// the colour as read.
					ColorProperty indexed = getIndexedColor(parser.getWorkbook(), color);
					parser.posOn().charOn.setForeColor(indexed ?? color);
				}
			}
		}

		/// <summary>The font of a run (rFont): set on the run when its run properties end.</summary>
		internal class fontControl : XlsxControl
		{
			internal fontControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				// An empty or missing val leaves fontOn as it was, so the family and charset
				// handlers that follow then update the earlier font, or nothing.
				if (val != null && val.Length > 0)
					parser.fontOn = new FontAttributes(val);
			}
		}

		internal class excel_familyControl : XlsxControl
		{
			internal excel_familyControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				// The family is applied only if an rFont has already created fontOn; a val that is
				// not an integer makes parseInt throw.
				if (parser.fontOn != null && val != null && val.Length > 0)
					parser.fontOn.setFamily(excelFamily(java.lang.Integer.parseInt(val)));
			}
		}

		internal class charsetControl : XlsxControl
		{
			internal charsetControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				string val = attributes.getValue("val");
				// Same rule as family: there must be a fontOn, and the value must parse as an
				// integer.
				if (parser.fontOn != null && val != null && val.Length > 0)
					parser.fontOn.setCharset(java.lang.Integer.parseInt(val));
			}
		}

		// ---- comments ----

		/// <summary>A comments part: its authors and comments, kept by the part's name.</summary>
		internal class CommentsControl : XlsxControl
		{
			internal CommentsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// A fresh author list and comment map are created for each comments part, so
				// authors and comments from one part never mix with another's.
				parser.commentAuthors = new java.util.ArrayList();
				parser.commentsOn = new java.util.LinkedHashMap();
				// The map is registered under the current entry's filename before it is filled,
				// and later puts into commentsOn go into this registered map.
				parser.commentsByPart.put(parser.xlsxFile.getEntryFilename(), parser.commentsOn);
				parser.setProcessControl(parser.excel_commentsMap);
			}
		}

		internal class authorsControl : XlsxControl
		{
			internal authorsControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_comments_authorsMap);
			}
		}

		/// <summary>An author of the comments (comments name authors by their index).</summary>
		internal class comment_authorControl : XlsxControl
		{
			private java.lang.StringBuilder name;

			internal comment_authorControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The buffer is reset at each author start, because one control instance handles
				// every author element.
				name = new java.lang.StringBuilder();
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				name.append(text);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				// The list position is the author's id: the first author ended is 0 and the second
				// is 1.
				parser.commentAuthors.add(name.toString());
			}
		}

		internal class commentListControl : XlsxControl
		{
			internal commentListControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_comments_commentListMap);
			}
		}

		/// <summary>A comment on a cell: the author and the text, kept by the cell's reference.</summary>
		internal class commentControl : XlsxControl
		{
			private string author;

			internal commentControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The reference and a new text buffer are stored on the parser, so the t handler
				// under this comment can append to them.
				parser.commentRef = attributes.getValue("ref");
				parser.commentText = new java.lang.StringBuilder();
				java.lang.Integer authorId = readInt(attributes, "authorId");
				// With two authors read, authorId 1 gives the second name and authorId 2 gives
				// null; a null authorId also gives null.
				author = authorId != null && authorId.intValue() < parser.commentAuthors.size() ? (string)parser.commentAuthors.get(authorId.intValue()) : null;
				parser.setProcessControl(parser.excel_comments_commentMap);
			}

			internal override void endElement(XlsxParser parser, string nodeName)
			{
				// A comment with no ref attribute is dropped; a repeated ref replaces the earlier
				// entry's value.
				if (parser.commentRef != null)
					parser.commentsOn.put(parser.commentRef, new string[] { author, parser.commentText.toString() });
				// Clearing the ref here keeps a later comment without a ref from being stored
				// under this comment's cell.
				parser.commentRef = null;
			}
		}

		/// <summary>The text of a comment: plain (t) or in runs (r holding t).</summary>
		internal class comment_textControl : XlsxControl
		{
			internal comment_textControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void startElement(XlsxParser parser, string nodeName, OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				parser.setProcessControl(parser.excel_comments_textMap);
			}
		}

		internal class comment_tControl : XlsxControl
		{
			internal comment_tControl(XlsxParser parser) : base(parser)
			{
			}

			internal override void addText(XlsxParser parser, string localName, string text)
			{
				// Text that arrives before any comment has started has no buffer, so it is
				// ignored.
				if (parser.commentText != null)
					parser.commentText.append(text);
			}
		}
	}
}
