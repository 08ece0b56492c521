/*
 * Turns Word ML elements into document objects: each nested control class handles the start and
 * end of one element kind, and the parser calls whichever control its current map selects.
 * Controls share state through the parser's block stack, mainly the top BlockItem's picture,
 * block, shape and group-shape slots, and through the paragraph status. Group and shape controls
 * switch the parser to another control map so that child elements reach the right handlers. The
 * shape-property and style controls call startFragment when their element opens and
 * completeFragment when it closes, so the raw XML in between is stored on the current shape.
 */
using System;
using System.IO;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.tags;

namespace net.obteren.format.wordml
{
	/// <summary>Parses a Word ML document.</summary>
	public partial class WordMLParser
	{
		/// <summary>
		/// Base for all element handlers: start, end and text hooks do nothing unless overridden,
		/// so a subclass overrides only the events it needs.
		/// </summary>
		internal abstract class WordMLControl
		{
			internal WordMLControl()
			{
			}

			internal WordMLControl(WordMLParser.SyntheticAccess marker)
			{
			}

			virtual internal void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
			}

			virtual internal void endElement(WordMLParser parser, string name)
			{
			}

			virtual internal void addText(WordMLParser parser, string fldRes, string path)
			{
			}

			/// <summary>
			/// Wraps the reader's fragment capture and turns any IOException into a
			/// TemplateParseException tagged with the parser's stack path and element count. Each
			/// call must be paired with completeFragment on the same element's end.
			/// </summary>
			virtual internal void startFragment(WordMLParser parser)
			{
				try
				{
					parser.reader.startFragment();
				}
				catch (java.io.IOException ioe)
				{
					throw new TemplateParseException(ioe, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.getNumElements());
				}
			}

			/// <summary>
			/// Returns the XML captured since the matching startFragment; the same IOException
			/// conversion applies.
			/// </summary>
			virtual internal string completeFragment(WordMLParser parser)
			{
				try
				{
					return parser.reader.completeFragment();
				}
				catch (java.io.IOException ioe)
				{
					throw new TemplateParseException(ioe, TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), parser.getNumElements());
				}
			}
		}

		internal partial class wgpControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				// When a picture is pending on the top block, the group is built from it;
				// otherwise it starts empty.
				ElementGroupShape es = null;
				if (parser.getTopBlock().pictOn != null)
				{
					es = new ElementGroupShape(parser.getTopBlock().pictOn);
				}
				else
				{
					es = new ElementGroupShape();
				}
				// The group is a block of its own, so the shapes in it are read into it.
				BlockItem blk = WordMLParser.pushBlock(parser);
				blk.groupShapeOn = es;
				// setup element so children are added to it
				parser.setProcessControl(WordMLParser.wgpMap);
			}

			internal override void endElement(WordMLParser parser, string name)
			{
				// On close, the group goes into the block below it if that block is itself a
				// group, so nested groups stay nested; otherwise it is added to the current
				// paragraph body.
				BlockItem blk = parser.getTopBlock();
				BlockItem outer = parser.getOldBlockItem(blk);
				if (outer != null && outer.groupShapeOn != null)
				{
					outer.groupShapeOn.getElementBody().add(blk.groupShapeOn);
				}
				else
				{
					WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).add(blk.groupShapeOn);
				}
			}
		}

		internal class widowControlControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				// A missing w:val means widow control is on; only "off", "0" or "false" turn it off, and
				// any other value turns it on.
				string sz = attrs.getValue("w:val");
				if (sz == null)
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setWidowsOn(java.lang.Boolean.valueOf(true));
				else
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().setWidowsOn(java.lang.Boolean.valueOf(!sz.Equals("off") && !sz.Equals("0") && !sz.Equals("false")));
			}
		}
		
		internal class wpsSpPrControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				// A fresh ShapeProperties replaces any earlier one before capture starts, so the
				// XML stored on close belongs to this element only.
				parser.getTopShape().setProperties(new ShapeProperties());
				startFragment(parser);

				// setup element so children are added to it
				parser.setProcessControl(WordMLParser.spPrMap);
			}

			internal override void endElement(WordMLParser parser, string name)
			{
				parser.getTopShape().getProperties().setXml(completeFragment(parser));
			}
		}

		internal class wpsStyleControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				// Attaches a new style to the top shape; its XML is filled in when the element
				// closes.
				ShapeStyle style = new ShapeStyle();
				parser.getTopShape().setStyle(style);
				startFragment(parser);
			}

			internal override void endElement(WordMLParser parser, string name)
			{
				parser.getTopShape().getStyle().setXml(completeFragment(parser));
			}
		}

		internal class wrapControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				// Any of these attributes may be absent and is passed on as null.
				String hAnchor = attrs.getValue("anchorx");
				String vAnchor = attrs.getValue("anchory");
				String wrapType = attrs.getValue("side");
				String type = attrs.getValue("type");
				parser.getTopBlock().blockOn.w10Wrap = new WrapProperty(hAnchor, vAnchor, wrapType, type);
				// Both relative positions are derived from the anchors of the wrap just built, so
				// that wrap must be set first.
				parser.getTopBlock().blockOn.positionHorizontalRelative = HorzPositionRelativeProperty.createDocxPositionRelative(parser.getTopBlock().blockOn.w10Wrap.getDocxAnchorX());
				parser.getTopBlock().blockOn.positionVerticalRelative = VertPositionRelativeProperty.createDocxPositionRelative(parser.getTopBlock().blockOn.w10Wrap.getDocxAnchorY());
			}
		}

		internal class wrapNoneControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				// This element and the through and tight variants replace the msoWrap setting; the
				// square and top-and-bottom variants instead copy w10Wrap with a new type.
				parser.getTopBlock().blockOn.msoWrap = new WrapProperty((byte) 'n');
			}
		}

		internal class wrapSquareControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs )
			{
				ElementBlock blk = parser.getTopBlock().blockOn;
				// Copies the existing w10Wrap with a new type code, so anchors set earlier by the
				// wrap element carry over.
				blk.w10Wrap = WrapProperty.dupWithType(blk.w10Wrap, (byte) 's');
				if (attrs.contains("wrapText"))
				{
					String wrapText = attrs.getValue("wrapText");
					// Each known wrapText value maps to a side code; an unknown value leaves the
					// side as it was.
					switch (wrapText)
					{
						case "bothSides": blk.w10Wrap = WrapProperty.dupWithSide(blk.w10Wrap, (byte) 'x'); break;
						case "largest": blk.w10Wrap = WrapProperty.dupWithSide(blk.w10Wrap, (byte) 'a'); break;
						case "left": blk.w10Wrap = WrapProperty.dupWithSide(blk.w10Wrap, (byte) 'l'); break;
						case "right": blk.w10Wrap = WrapProperty.dupWithSide(blk.w10Wrap, (byte) 'r'); break;
					}
				}
			}
		}

		internal class wrapThroughControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				parser.getTopBlock().blockOn.msoWrap = new WrapProperty((byte) 'h');
			}
		}

		internal class wrapTightControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				parser.getTopBlock().blockOn.msoWrap = new WrapProperty((byte) 't');
			}
		}

		internal class wrapTopAndBottomControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				ElementBlock blk = parser.getTopBlock().blockOn;
				blk.w10Wrap = WrapProperty.dupWithType(blk.w10Wrap, (byte) 'b');
			}
		}

		internal class wspControl : WordMLControl
		{
			void startShape(WordMLParser parser, OfficeMLAttributes attrs)
			{
				// The flow flag has three states: null when the attribute is absent, otherwise the
				// parsed true or false.
				java.lang.Boolean asiaFlow = (attrs.contains("normalEastAsianFlow") ? java.lang.Boolean.valueOf(isTrueAttribute(attrs.getValue("normalEastAsianFlow"))) : null);
				BlockItem item = parser.getTopBlock();
				// A pending picture is folded into the new shape, then the picture and block slots
				// are cleared so later elements do not use them again.
				item.shapeOn = (item.pictOn != null ? new ElementShape(item.pictOn, asiaFlow) : new ElementShape(asiaFlow));
				item.pictOn = null;
				item.blockOn = null;
			}

			void addShapeToGroup(WordMLParser parser)
			{
				BlockItem parnt = parser.getTopBlock();
				// A shape is added only when it sits inside a group; otherwise this handler adds
				// it nowhere.
				if (parnt.groupShapeOn != null)
					parnt.groupShapeOn.getElementBody().add(parnt.shapeOn);
			}

			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				startShape(parser, attrs);
				parser.setProcessControl(WordMLParser.wspMap);
			}

			internal override void endElement(WordMLParser parser, string name)
			{
				addShapeToGroup(parser);
			}
		}

		internal class wxfontControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string name, OfficeMLAttributes attrs)
			{
				string font = attrs.getValue("wx:val");
				// A missing or empty value triggers the trap and leaves the run unchanged.
				if (font == null || font.Length == 0)
				{
					TRAP.trap();
					return;
				}
				// The font is looked up in the document header and created through the parser if
				// it is not there yet.
				FontAttributes att = parser.doc.getHeader().getFont(font);
				if (att == null)
					att = parser.createFont(font);
				ElementChar run = WordMLParser.ParaStatus.getCharOn(WordMLParser.getParaStatus(parser));
				// The run font changes only when it has no ASCII font yet, so an explicit ASCII
				// font is kept. The name is passed as the first override and null for the other
				// eight.
				if (run.getFont().getAscii() == null)
				{
					run.setFont(run.getFont().dupWithOverrides(att.getName(), null, null, null, null, null, null, null, null));
				}
			}
		}

		internal partial class xfrmControl : WordMLControl
		{
		}
	}

}
