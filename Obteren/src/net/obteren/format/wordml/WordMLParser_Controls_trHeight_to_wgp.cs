using System;
using System.Linq;

using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.util;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		// trHeight / @w:val / no value -> height = 0 | value only -> height = value
		// trHeight / @w:val & w:h-rule="exact" -> height = -value | w:h-rule="auto" -> height = 0
        internal partial class trHeightControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				// A missing w:val stores a height of 0, the same as the auto rule below, so the
				// row sizes to its content.
				string val = attrs.getValue("w:val");
				if (val == null)
				{
					// no value - treat as auto
                    ParaStatus.getStatus(parser).setHeight(new int?(0));
					return ;
				}
				int h = Int32.Parse(val);
				// WordML 2003 writes w:h-rule and docx writes w:hRule. The docx name is read only
				// when the 2003 one is missing or empty.
				string rule = attrs.getValue("w:h-rule");
				if (rule == null || rule.Length == 0)
				{
					rule = attrs.getValue("w:hRule");
				}
				if (rule != null)
				{
					// Height is encoded by sign: 0 = auto, positive = at least, negative = exact.
					// For example, val 400 with "exact" stores -400.
					if (rule.Equals("exact"))
					{
						h = -h;
					}
					else if (rule.Equals("auto"))
					{
						h = 0;
					}
				}
				TRAP.trap(h == 0);
                ParaStatus.getStatus(parser).setHeight(new int?(h));
			}
		}

		internal class trPrControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				// The values are set straight on the row props of the table style or row being read.
				parser.mAttributes = attrs;
				parser.setProcessControl(WordMLParser.trPrMap);

				// if we are in a table STYLE get the defaults from it, else get from parent table
				if (parser.tableStyleOn != null)
				{
					// A table's own defaults take precedence over the enclosing table style's.
					ParaStatus.getStatus(parser).setRowProps(parser.tableStyleOn.getRowProps());
				}
				else if (parser.styleOn is TableStyle)
				{
					ParaStatus.getStatus(parser).setRowProps(((TableStyle) parser.styleOn).getRowProps());
				}
				else
				{
					// In a table the row's own properties are read.
					ParaStatus.getStatus(parser).setRowProps(ParaStatus.getRowOn(ParaStatus.getStatus(parser)).getProps());
				}
			}

			internal override void endElement( WordMLParser parser,  string uri)
			{
				// undo all attribute settings - ready for next setting
                ParaStatus.getStatus(parser).setRowProps(null);
			}
		}

		// tr_permEnd / CT_Perm with UserAttr / add new ElementPermEnd(userAttr) to current cell or block list
		internal class tr_permEndControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				TRAP.trap();
				ElementPermEnd permEnd = WordMLParser.buildPermEnd(attrs, 3);
				// Once the row has cells, the end marker goes into the last cell's body. Otherwise
				// it joins the block list. The start marker below always joins the block list.
				if (ParaStatus.getStatus(parser).getNumCells() > 0)
				{
					TRAP.trap();
                    ParaStatus.getStatus(parser).getLastCell().addBody(permEnd);
				}
				else
				{
					TRAP.trap();
                    ParaStatus.getStatus(parser).bodyOn.add(permEnd);
				}
			}
		}

		// tr_permStart / CT_Perm with UserAttr / add new ElementPermStart(userAttr) to current cell or block list
        internal class tr_permStartControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				TRAP.trap();
				ElementPermStart permStart = WordMLParser.buildPermStart(attrs, 3);
                ParaStatus.getStatus(parser).bodyOn.add(permStart);
			}
		}


		// txbxContent - it has paragraphs 
		internal class txbxContentControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
                // The paragraphs are collected in the text box's body; the text box itself is added
                // by the element that holds it (the picture or the shape).
				parser.pushBlocks(parser.getCurTextbox());
				parser.setProcessControl(WordMLParser.bodyMap);
			}

			internal override void endElement( WordMLParser parser,  string uri)
			{
				// Pairs with the pushBlocks in startElement.
				parser.popParaStatus();
			}
		}

		// txbx
		internal class txbxControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				ElementShape pict = parser.getTopShape();
				BlockItem imageOn = parser.getTopBlock();

				ElementTextbox textboxOn = new ElementTextbox(pict);
                if (attrs.contains("id"))
                {
                    textboxOn.set_Id(Int32.Parse(attrs.getValue("id")));
                }
				// replace for CT_Shape.cs - for some reason shapes are mixing up their textbox, style etc. (similar to effectDag)
				if (imageOn != null)
					imageOn.textboxOn = textboxOn;
				// Its w:txbxContent reads the paragraphs into it.
				parser.setProcessControl(WordMLParser.textboxMap);
			}

			internal override void endElement( WordMLParser parser,  string uri)
			{
				// replace for CT_Shape.cs - for some reason shapes are mixing up their textbox, style etc. (similar to effectDag)
				ElementShape pict = parser.getTopShape();
				BlockItem imageOn = parser.getTopBlock();

                // no image when reached from inside a table
                if (imageOn == null)
                    return;

				pict.getElementBody().add(imageOn.textboxOn);
				// Cleared so that a later txbx on the same image does not add this textbox a
				// second time.
				imageOn.textboxOn = null;
			}
		}


		// type / @w:val / convert type to section page break, assert if the type is unknown
		internal class typeControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				string val = attrs.getValue("w:val");
				// WordML 2003 uses hyphenated names and docx uses camelCase. Both map to the same
				// code: 0 continuous, 1 next page, 2 even page, 3 odd page, 4 next column. A
				// missing w:val falls to the assert.
				switch (val)
				{
					case "next-page":  // wordml definitions
					case "nextPage":
                        parser.currentSection.setPageBreak(1);
						break;

					case "next-column":
					case "nextColumn":
                        parser.currentSection.setPageBreak(4);
						break;

					case "continuous":
                        parser.currentSection.setPageBreak(0);
						break;

					case "evenPage":
					case "even-page":
                        parser.currentSection.setPageBreak(2);
						break;

					case "oddPage":
					case "odd-page":
						parser.currentSection.setPageBreak(3);
						break;

					default:
						AssertException._assert(false);  // undefined break type
						break;
				}
			}
		}

		// u / @w:val / if no val remove underline
		// u / @w:val & @w:color & @w:themeColor & @w:themeTint & @w:themeShade / apply those props
		internal class uControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				string val = attrs.getValue("w:val");
				// An explicit 0 overrides any underline inherited from a style, which leaving the
				// property unset would not.
				if (val == null)
				{
					// remove old underline
					ParaStatus.getStatus(parser).getChar().setUnderline(new UnderlineProperty(0));
					return ;
				}
				string color = attrs.getValue("w:color");
				// With no color, the theme, tint and shade attributes are ignored.
				if (color == null || color.Length == 0)
				{
					ParaStatus.getStatus(parser).getChar().setUnderline(new UnderlineProperty(val, null));
					return ;
				}

				string theme = attrs.getValue("w:themeColor");
				string tint = attrs.getValue("w:themeTint");
				string shade = attrs.getValue("w:themeShade");
				// Tint and shade are converted only when present. A null theme name is passed
				// through as is.
				ColorProperty col = new ColorProperty(color, theme, tint != null?ColorProperty.convertDocxThemeTint(tint):null, shade != null?ColorProperty.convertDocxThemeShade(shade):null);
				ParaStatus.getStatus(parser).getChar().setUnderline(new UnderlineProperty(val, col));
			}
		}

		// is control but u val should be saved as property (onlyActive) only seen for table styles so far
		internal class unhideWhenUsedControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				parser.styleOn.setUnhideWhenUsed(isOnValue(attrs.getValue("w:val")));
			}
		}

		// vAlign / @w:val / vert align
		internal class vAlignControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				ParaStatus.getStatus(parser).getCellProps().setVertAlignment(new VertAlignProperty(VertAlignProperty.parseDocxVertAlign(attrs.getValue("w:val"))));
			}
		}

		// vanish / @w:val / hide / @w:val false / show
		// causes eaten spaces
		internal class vanishControl : WordMLControl
		{
			internal override void startElement(WordMLParser parser, string uri, OfficeMLAttributes attrs)
			{
                ElementChar c = ParaStatus.getStatus(parser).getChar(); 
				c.setHidden(new ToggleProp(isOnValue(attrs.getValue("w:val"))));
			}
		}

		// vertAlign / @w:val / font vert align
		internal class vertAlignControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				string val = attrs.getValue("w:val");
                // A missing w:val resets to baseline. Unknown values leave the previous setting
                // unchanged.
                if (val == null || val.Equals("baseline"))
				{
					ParaStatus.getStatus(parser).getChar().setVertAlign(java.lang.Integer.valueOf(0));
				}
				else if (val.Equals("superscript"))
				{
					ParaStatus.getStatus(parser).getChar().setVertAlign(java.lang.Integer.valueOf(1));
				}
				else if (val.Equals("subscript"))
				{
					ParaStatus.getStatus(parser).getChar().setVertAlign(java.lang.Integer.valueOf(2));
				}
			}
		}

		// vmerge / @w:val / if restart set elementcell to true for vertical merge start row
		// not necessary for continue (for now...) - but would be another option
		internal class vmergeControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				string val = attrs.getValue("w:val");
                // Only "restart" marks the first cell of a vertical merge (1). "continue" and a
                // missing w:val both store -1.
                int mergedNum = val != null && val.Equals("restart") ? 1 : -1;
                ParaStatus.getStatus(parser).getColumn().setNumVertMerged(mergedNum);
			}
		}

		// w:after control - spacing to put after (we convert to before for this paragraph) / @w:w / set twips after
		internal class wAfterControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
                // Int32.Parse throws when w:w is missing or not an integer. wBefore and w have the
                // same behaviour.
                ParaStatus.getStatus(parser).setTwipsAfter(Int32.Parse(attrs.getValue("w:w")));  
			}
		}

		// w:before control - spacing to put before / @w:w / set twips before
		internal class wBeforeControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
                ParaStatus.getStatus(parser).setTwipsBefore(Int32.Parse(attrs.getValue("w:w"))); 
			}
		}

		// w / @w:val / character scale
		internal class wControl : WordMLControl
		{
			internal override void startElement( WordMLParser parser,  string uri,  OfficeMLAttributes attrs )
			{
				int rule = Int32.Parse(attrs.getValue("w:val"));
                ParaStatus.getStatus(parser).getChar().setScaleChars(java.lang.Integer.valueOf(rule));
			}
		}

		// wgp
		internal partial class wgpControl : WordMLControl
		{
		}
	}
}
