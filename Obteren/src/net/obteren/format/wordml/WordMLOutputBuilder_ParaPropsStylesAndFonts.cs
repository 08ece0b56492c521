/*
 * Writes WordprocessingML style data into an XML tree built through ITinyWriteElement: paragraph
 * properties (pPr), latent style exceptions, complete w:style definitions, and embedded font
 * relationships and font parts. setStyleNode is the hub. It emits one w:style element and calls
 * buildStylePara for pPr. It then walks the basedOn chain to build a starting run state, passes
 * that to buildStyleChar, and for table styles hands off to the table, row and cell builders and
 * writes the conditional formats. buildStylePara writes w:numPr into the shared paraPropElem
 * field, not its tPpr argument, so setStyleNode assigns paraPropElem to the new pPr before calling
 * it, and any other caller must set it first too. Nearly every optional property is written only
 * when its getter returns non-null, so an unset value leaves no element or attribute.
 */
using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.env;
using net.obteren.util;
using net.obteren.util.xml;
using java.lang;

namespace net.obteren.format.wordml
{
	public partial class WordMLOutputBuilder
	{
		/// <summary>
		/// Adds one w:lsdException under the latent styles node. w:name is always written; the
		/// other attributes appear only when set. locked and semiHidden are written as "1"/"0",
		/// while uiPriority, unhideWhenUsed and qFormat are passed through as the getters return
		/// them.
		/// </summary>
		private void  writeLsdException(net.obteren.util.xml.ITinyWriteElement tlsdElem, net.obteren.document.LsdException lsd)
		{
			net.obteren.util.xml.ITinyWriteElement twe = tlsdElem.addElement("w:lsdException");
			twe.addAttribute("w:name", lsd.getName());
			if (lsd.getLocked() != null)
				twe.addAttribute("w:locked", (!lsd.getLocked().booleanValue())?"0":"1");
			if (lsd.getSemiHidden() != null)
				twe.addAttribute("w:semiHidden", (!lsd.getSemiHidden().booleanValue())?"0":"1");
			if (lsd.getUiPriority() != null)
				twe.addAttribute("w:uiPriority", lsd.getUiPriority());
			if (lsd.getUnhideWhenUsed() != null)
				twe.addAttribute("w:unhideWhenUsed", lsd.getUnhideWhenUsed());
			if (lsd.getqFormat() != null)
				twe.addAttribute("w:qFormat", lsd.getqFormat());
		}

		/// <summary>
		/// Writes w:rStyle only for a run (bPara false) that has a character style differing from
		/// the preceding run's. For example, "Emphasis" after "Emphasis" writes nothing, and a
		/// style name unknown to docHdr is skipped. The run properties themselves are then written
		/// by the three-argument overload.
		/// </summary>
		private void  buildStyleChar(net.obteren.util.xml.ITinyWriteElement tRpr, net.obteren.document.element.ElementChar before, net.obteren.document.element.ElementChar style, bool bPara, bool bWriteStyleName)
		{
			if ((!bPara) && (style.getStyle() != null) && (before != null) && (!Equals(style.getStyle(), before.getStyle())))
			{
				net.obteren.document.ParaStyle tstyle = docHdr.getStyle(style.getStyle());
				if (tstyle != null)
					tRpr.addElement("w:rStyle").addAttribute("w:val", tstyle.getId());
			}
			buildStyleChar(tRpr, style, false);
		}

		/// <summary>
		/// Appends paragraph property children in the order of the steps below, each only when its
		/// value is set. Booleans become w:val on/off through attrOnOff, and other enumerations are
		/// mapped from the model's chars or ints to schema strings.
		/// </summary>
		private void  buildStylePara(net.obteren.util.xml.ITinyWriteElement tPpr, net.obteren.document.element.ElementParaProps style, bool bPara)
		{
			// Constant used in the spacing checks to test the auto-spacing flags for true.
			const bool t = true;
			if (style.getKeepWithNext() != null)
				tPpr.addElement("w:keepNext").addAttribute("w:val", attrOnOff(style.getKeepWithNext().booleanValue()));
			
			if (style.getKeepTogether() != null)
				tPpr.addElement("w:keepLines").addAttribute("w:val", attrOnOff(style.getKeepTogether().booleanValue()));

			if (style.getPageBreakBefore() != null)
				tPpr.addElement("w:pageBreakBefore").addAttribute("w:val", attrOnOff(style.getPageBreakBefore().booleanValue()));

			if (style.getWidowsOn() != null)
				tPpr.addElement("w:widowControl").addAttribute("w:val", attrOnOff(style.getWidowsOn().booleanValue()));

			// NOTE: This appears jot be required in order to un-apply a list, when a style applies a list to a paragraph, if the user wants to unapply the list. 
			if ((style.getListIndex() == null) && (style.getListLevel() != null) && (!bPara))
			{
				// A level without a list index, outside a paragraph, yields a numPr holding only
				// ilvl.
				net.obteren.util.xml.ITinyWriteElement node = paraPropElem.addElement("w:numPr");
				node.addElement("w:ilvl").addAttribute("w:val", Integer.toString(style.getListLevel().intValue()));
			}
			else if (style.getListIndex() != null)
			{
				// When the list index is switched off, both values fall back to 0. For example, an
				// index that is off with level 3 writes ilvl 0 and numId 0, though ilvl is still
				// written only if a level exists.
				int iIndex = !style.getListIndex().isOff() ? style.getListIndex().getIndex() : 0;
				int iLevel = !style.getListIndex().isOff() && (style.getListLevel() != null) ? style.getListLevel().intValue() : 0;
				net.obteren.util.xml.ITinyWriteElement node = paraPropElem.addElement("w:numPr");
				if (style.getListLevel() != null)
					node.addElement("w:ilvl").addAttribute("w:val", Integer.toString(iLevel));
				if (style.getListIndex() != null)
					node.addElement("w:numId").addAttribute("w:val", Integer.toString(iIndex));
			}

			// The w:pBdr container is added whenever a border object exists, even if none of its
			// five sides is set.
			if (style.getBorder() != null)
			{
				net.obteren.util.xml.ITinyWriteElement bdr = tPpr.addElement("w:pBdr");
				if (style.getBorder().getTop() != null)
					attrBorder(bdr.addElement("w:top"), style.getBorder().getTop());
				if (style.getBorder().getLeft() != null)
					attrBorder(bdr.addElement("w:left"), style.getBorder().getLeft());
				if (style.getBorder().getBottom() != null)
					attrBorder(bdr.addElement("w:bottom"), style.getBorder().getBottom());
				if (style.getBorder().getRight() != null)
					attrBorder(bdr.addElement("w:right"), style.getBorder().getRight());
				if (style.getBorder().getBetween() != null)
					attrBorder(bdr.addElement("w:between"), style.getBorder().getBetween());
			}
			if (style.getBackground() != null)
				attrBackground(tPpr, style.getBackground());

			if (style.getTabList() != null)
			{
				java.util.ListIterator iter = style.getTabList().listIterator();
				// w:tabs is created only if the list has at least one entry, so an empty tab list
				// writes nothing.
				if (iter.hasNext())
				{
					net.obteren.util.xml.ITinyWriteElement tabs = tPpr.addElement("w:tabs");
					while (iter.hasNext())
					{
						net.obteren.document.TabAttributes attr = (net.obteren.document.TabAttributes) iter.next();
						net.obteren.util.xml.ITinyWriteElement st = tabs.addElement("w:tab");
						// Any unrecognised tab-stop char, including whatever marks a left tab,
						// falls to the default and becomes "left".
						switch (attr.getTabStop())
						{
							default:
								st.addAttribute("w:val", "left");
								break;

							case 'c':
								st.addAttribute("w:val", "center");
								break;

							case 'r':
								st.addAttribute("w:val", "right");
								break;

							case '#':
								st.addAttribute("w:val", "decimal");
								break;

							case 'n':
								st.addAttribute("w:val", "num");
								break;

							case 'x':
								st.addAttribute("w:val", "clear");
								break;

							case '|':
								st.addAttribute("w:val", "bar");
								break;
						}

						// Leader chars map to schema names; any other char writes "none".
						switch (attr.getLeader())
						{
							default:
								st.addAttribute("w:leader", "none");
								break;

							case '.':
								st.addAttribute("w:leader", "dot");
								break;

							case '-':
								st.addAttribute("w:leader", "hyphen");
								break;

							case '_':
								st.addAttribute("w:leader", "underscore");
								break;

							case '\'':
								st.addAttribute("w:leader", "middleDot");
								break;
						}

						// The position is written as the plain integer the tab attribute holds.
						st.addAttribute("w:pos", Integer.toString(attr.getPosition()));
					}
				}
			}

			if (style.getBidi() != null)
			{
				// A true value writes a bare w:bidi element, which counts as on, and false writes
				// it with val "off". contextualSpacing and mirrorIndents below follow the same
				// pattern.
				if (style.getBidi().booleanValue())
					tPpr.addElement("w:bidi");
				else
					tPpr.addElement("w:bidi").addAttribute("w:val", "off");
			}

			if (style.getSpacing() != null)
			{
				net.obteren.util.xml.ITinyWriteElement sp = tPpr.addElement("w:spacing");
				if (style.getSpacing().getBefore() != null)
					sp.addAttribute("w:before", Integer.toString(style.getSpacing().getBefore().intValue()));
				if (style.getSpacing().getAfter() != null)
					sp.addAttribute("w:after", Integer.toString(style.getSpacing().getAfter().intValue()));
				// Each auto-spacing flag writes "1" when true and "0" when false, so an explicit
				// false is kept rather than dropped.
				if ((style.getSpacing().getAutoBefore() != null) && style.getSpacing().getAutoBefore().booleanValue() == t)
					sp.addAttribute("w:beforeAutospacing", "1");
				if ((style.getSpacing().getAutoBefore() != null) && (!style.getSpacing().getAutoBefore().booleanValue()))
					sp.addAttribute("w:beforeAutospacing", "0");
				if ((style.getSpacing().getAutoAfter() != null) && style.getSpacing().getAutoAfter().booleanValue() == t)
					sp.addAttribute("w:afterAutospacing", "1");
				if ((style.getSpacing().getAutoAfter() != null) && (!style.getSpacing().getAutoAfter().booleanValue()))
					sp.addAttribute("w:afterAutospacing", "0");
				if (style.getSpacing().getLine() != null)
				{
					string rule = "w:lineRule";
					string defRule = "atLeast";
					switch (style.getSpacing().getLineRule().intValue())
					{
						case 1:
							sp.addAttribute("w:line", Integer.toString(style.getSpacing().getLine().intValue())).addAttribute(rule, defRule);
							break;

						case -1:
							sp.addAttribute("w:line", Integer.toString(style.getSpacing().getLine().intValue())).addAttribute(rule, "exact");
							break;

						case 0:
							sp.addAttribute("w:line", Integer.toString(style.getSpacing().getLine().intValue())).addAttribute(rule, "auto");
							break;
					}
				}
			}
			string firstLine = "w:firstLine";

			// Each indent attribute is independent, so both firstLine and hanging are written if
			// both are set.
			if (style.getIndent() != null)
			{
				net.obteren.util.xml.ITinyWriteElement ind = tPpr.addElement("w:ind");
				if (style.getIndent().getLeft() != null)
					ind.addAttribute("w:left", Integer.toString(style.getIndent().getLeft().intValue()));
				if (style.getIndent().getRight() != null)
					ind.addAttribute("w:right", Integer.toString(style.getIndent().getRight().intValue()));
				if (style.getIndent().getFirstLine() != null)
					ind.addAttribute(firstLine, Integer.toString(style.getIndent().getFirstLine().intValue()));
				if (style.getIndent().getHanging() != null)
					ind.addAttribute("w:hanging", Integer.toString(style.getIndent().getHanging().intValue()));
			}
			if (style.getContextualSpacing() != null)
			{
				if (style.getContextualSpacing().booleanValue())
					tPpr.addElement("w:contextualSpacing");
				else
					tPpr.addElement("w:contextualSpacing").addAttribute("w:val", "off");
			}
			if (style.getMirrorIndents() != null)
			{
				if (style.getMirrorIndents().booleanValue())
					tPpr.addElement("w:mirrorIndents");
				else
					tPpr.addElement("w:mirrorIndents").addAttribute("w:val", "off");
			}

			// When the computed direction is right-to-left, left and right are swapped. For
			// example, 'l' in a bidi paragraph writes jc "right"; every other value uses
			// getDocxJustify unchanged.
			if (style.getAlignment() != null)
			{
				// correct RTL alignment
				if ((style.getCalculatedBidi()) && (style.getAlignment().getValue() == 'l'))
					tPpr.addElement("w:jc").addAttribute("w:val", "right");
				else
					if ((style.getCalculatedBidi()) && (style.getAlignment().getValue() == 'r'))
						tPpr.addElement("w:jc").addAttribute("w:val", "left");
					else
						tPpr.addElement("w:jc").addAttribute("w:val", style.getAlignment().getDocxJustify());
			}

			if (style.getTextAlignment() != null)
			{
				// Values 0 to 4 map to auto, baseline, bottom, center and top; any other value
				// writes no element.
				switch (style.getTextAlignment().intValue())
				{
					case 0:
						tPpr.addElement("w:textAlignment").addAttribute("w:val", "auto");
						break;

					case 1:
						tPpr.addElement("w:textAlignment").addAttribute("w:val", "baseline");
						break;

					case 2:
						tPpr.addElement("w:textAlignment").addAttribute("w:val", "bottom");
						break;

					case 3:
						tPpr.addElement("w:textAlignment").addAttribute("w:val", "center");
						break;

					case 4:
						tPpr.addElement("w:textAlignment").addAttribute("w:val", "top");
						break;
				}
			}
			if (style.getTextboxTightWrap() != null)
			{
				// Values 0 to 4 map to the five tight-wrap modes; out-of-range values are dropped
				// silently.
				switch (style.getTextboxTightWrap().intValue())
				{
					case 0:
						tPpr.addElement("w:textboxTightWrap").addAttribute("w:val", "none");
						break;

					case 1:
						tPpr.addElement("w:textboxTightWrap").addAttribute("w:val", "allLines");
						break;

					case 2:
						tPpr.addElement("w:textboxTightWrap").addAttribute("w:val", "firstAndLastLine");
						break;

					case 3:
						tPpr.addElement("w:textboxTightWrap").addAttribute("w:val", "firstLineOnly");
						break;

					case 4:
						tPpr.addElement("w:textboxTightWrap").addAttribute("w:val", "lastLineOnly");
						break;
				}
			}

			if (style.getOutlineLevel() != null)
				tPpr.addElement("w:outlineLvl").addAttribute("w:val", "" + style.getOutlineLevel());
		}

		/// <summary>
		/// Writes w:latentStyles with whichever default attributes are set. defSemiHidden and
		/// defUnhideWhenUsed become "1"/"0". w:count is set to the number of exceptions, and then
		/// each exception is written in iteration order.
		/// </summary>
		private void  writeLatentStyles(net.obteren.util.xml.ITinyWriteElement stylesElement, net.obteren.document.LatentStyles latentStyles)
		{
			net.obteren.util.xml.ITinyWriteElement node = stylesElement.addElement("w:latentStyles");
			if (latentStyles.getDeflockedState() != null)
				node.addAttribute("w:defLockedState", latentStyles.getDeflockedState());
			if (latentStyles.getDefUIPriority() != null)
				node.addAttribute("w:defUIPriority", latentStyles.getDefUIPriority());
			if (latentStyles.getDefSemiHidden() != null)
				node.addAttribute("w:defSemiHidden", (!latentStyles.getDefSemiHidden().booleanValue())?"0":"1");
			if (latentStyles.getDefUnhideWhenUsed() != null)
				node.addAttribute("w:defUnhideWhenUsed", (!latentStyles.getDefUnhideWhenUsed().booleanValue())?"0":"1");
			if (latentStyles.getDefQFormat() != null)
				node.addAttribute("w:defQFormat", latentStyles.getDefQFormat());
			node.addAttribute("w:count", latentStyles.getLsdExceptions().size() + "");
			java.util.Iterator iter = latentStyles.getLsdExceptions().iterator();
			while (iter.hasNext())
				writeLsdException(node, (net.obteren.document.LsdException) iter.next());
		}

		/// <summary>
		/// Builds one complete w:style element in this sequence: identity attributes, name,
		/// references, flags, pPr, rPr, and for table styles the table, row and cell properties
		/// followed by the conditional formats.
		/// </summary>
		private void  setStyleNode(net.obteren.util.xml.ITinyWriteElement sNode, net.obteren.document.ParaStyle style)
		{
			net.obteren.util.xml.ITinyWriteElement node = sNode.addElement("w:style");
			node.addAttribute("w:type", styleTypeToString(style.getStyleType()));
			if (style.hasCustom())
				node.addAttribute("w:customStyle", (!style.isCustom())?"0":"1");
			// A style is marked default if it says so itself, or if its number equals the number
			// of the document's default style for any of the four style types 1 to 4. For example,
			// a style numbered like getDefStyle(1) gets w:default="1".
			int bIsDefault = 0;
			if (style.isDefaultStyle())
				bIsDefault = 1;
			else if (style.getNum() == docHdr.getDefStyle(2).getNum() || style.getNum() == docHdr.getDefStyle(4).getNum() || style.getNum() == docHdr.getDefStyle(1).getNum() || style.getNum() == docHdr.getDefStyle(3).getNum())
				bIsDefault = 1;
			if (bIsDefault != 0)
				node.addAttribute("w:default", "1");
			node.addAttribute("w:styleId", style.getId());
			node.addElement("w:name").addAttribute("w:val", style.getName());
			string I;
			if (style.getBasedOn() != null)
			{
				I = getStyleOrNull(style.getBasedOn());
				if (I != null)
					node.addElement("w:basedOn").addAttribute("w:val", I);
			}
			if (style.getLinkStyle() != null)
			{
				I = getStyleOrNull(style.getLinkStyle());
				if (I != null)
					node.addElement("w:link").addAttribute("w:val", I);
			}
			if (style.getUiPriority() != null)
				node.addElement("w:uiPriority").addAttribute("w:val", style.getUiPriority());

			if (style.getSemiHidden() != null)
				node.addElement("w:semiHidden").addAttribute("w:val", (!style.getSemiHidden().booleanValue())?"off":"on");

			if (style.getUnhideWhenUsed() != null)
				node.addElement("w:unhideWhenUsed").addAttribute("w:val", (!style.getUnhideWhenUsed().booleanValue())?"off":"on");

			// qFormat is written as a bare element, and only when the style reports it is primary.
			if (style.hasPrimary())
				node.addElement("w:qFormat");

			if (style.getLocked() != null)
				node.addElement("w:locked").addAttribute("w:val", (!style.getLocked().booleanValue())?"off":"on");

			net.obteren.document.element.ElementParaProps pStyle = style.getParaProps();
			// Must be assigned before buildStylePara, since that method puts w:numPr into
			// paraPropElem.
			paraPropElem = node.addElement("w:pPr");
			buildStylePara(paraPropElem, pStyle, false);
			// The starting run state is a copy of charPlain. Each ancestor's run properties are
			// then assigned in turn, nearest first: for C basedOn B basedOn A, B is assigned, then
			// A. The walk stops at the first name docHdr cannot resolve.
			net.obteren.document.element.ElementChar charStart = new net.obteren.document.element.ElementChar(charPlain); 
			string basedOn = style.getBasedOn();
			while (basedOn != null)
			{
				net.obteren.document.ParaStyle baseStyle = docHdr.getStyle(basedOn);
				if (baseStyle == null)
					break;
				charStart.assign(baseStyle.getRunProps());
				basedOn = baseStyle.getBasedOn();
			}
			// bPara is true here, so the before-state never produces a w:rStyle for a style
			// definition.
			buildStyleChar(node.addElement("w:rPr"), charStart, style.getRunProps(), true, (style.getBasedOn() == null));

			// Table styles get w:tblPr from their table props and conditional styles. w:trPr is
			// written only when addRowStyleProps reports something to write. w:tcPr is always
			// added, then filled with width, borders, and background, padding and direction from
			// the cell props.
			if (style is net.obteren.document.TableStyle)
			{
				// build table style props
				buildStyleTable(node.addElement("w:tblPr"), null, new net.obteren.document.element.table.ElementTableProps(style), ((net.obteren.document.TableStyle) style).getTableProps(), 2, ((net.obteren.document.TableStyle) style).getTblStyles());
				net.obteren.document.element.table.ElementRowProps anchor = ((net.obteren.document.TableStyle) style).getRowProps();
				net.obteren.document.element.table.ElementRowProps cur = new net.obteren.document.element.table.ElementRowProps(style);
				if (addRowStyleProps(anchor, cur))
					buildStyleRow(node.addElement("w:trPr"), cur, null, anchor);
				net.obteren.util.xml.ITinyWriteElement ctNode = node.addElement("w:tcPr");
				net.obteren.document.element.table.ElementCellProps cp = new net.obteren.document.element.table.ElementCellProps(style);
				buildStyleCellWidth(ctNode, cp, ((net.obteren.document.TableStyle) style).getCellProps(), true);
				buildStyleCellBorders(ctNode, ((net.obteren.document.TableStyle) style).getCellProps());
				buildStyleCellBkgndPadDir(ctNode, ((net.obteren.document.TableStyle) style).getCellProps());
			}

			if (style is net.obteren.document.TableStyle)
			{
				// The conditional formats are emitted in this fixed order, each through
				// writeTableStyleProp under its schema type name; a null TableStyles set writes
				// none.
				net.obteren.document.TableStyles ts = ((net.obteren.document.TableStyle) style).getTblStyles();
				if (ts != null)
				{
					writeTableStyleProp(node, ts.getFirstRow(), "firstRow");
					writeTableStyleProp(node, ts.getLastRow(), "lastRow");
					writeTableStyleProp(node, ts.getFirstCol(), "firstCol");
					writeTableStyleProp(node, ts.getLastCol(), "lastCol");
					writeTableStyleProp(node, ts.getBand1Vert(), "band1Vert");
					writeTableStyleProp(node, ts.getBand1Horz(), "band1Horz");
					writeTableStyleProp(node, ts.getBand2Vert(), "band2Vert");
					writeTableStyleProp(node, ts.getBand2Horz(), "band2Horz");
					writeTableStyleProp(node, ts.getNwCell(), "nwCell");
					writeTableStyleProp(node, ts.getNeCell(), "neCell");
					writeTableStyleProp(node, ts.getSeCell(), "seCell");
					writeTableStyleProp(node, ts.getSwCell(), "swCell");
					writeTableStyleProp(node, ts.getWholeTable(), "wholeTable");
				}
			}
		}

		/// <summary>
		/// Adds a font relationship whose Id is the font's original rId and whose Target is the
		/// stored target path, unchanged.
		/// </summary>
		private void  addFontDetailRelationship(net.obteren.document.EmbeddedFont font, net.obteren.util.xml.ITinyWriteElement frel)
		{
			net.obteren.util.xml.ITinyWriteElement node = frel.addElement("Relationship");
			node.addAttribute("Id", font.getOriginalRId());
			node.addAttribute("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/font");
			node.addAttribute("Target", font.getTarget());
		}

		private void  writeFontFileToZip(net.obteren.document.EmbeddedFont ef)
		{
			// Keeps the text after the last backslash. When there is none, LastIndexOf returns -1
			// and the whole target is used; for example, "fonts\\a.odttf" becomes entry
			// "word\\a.odttf". The entry is created, written and closed in that order.
			string filename = ef.getTarget().Substring(ef.getTarget().LastIndexOf('\\') + 1);
			zipWriter.createEntry("word\\" + filename);
			zipWriter.write(ef.getData());
			zipWriter.closeEntry();
		}

		/// <summary>
		/// Maps the style type codes 1 to 4 to their schema names. Any other code throws
		/// RuntimeException, which aborts setStyleNode for that style.
		/// </summary>
		private string  styleTypeToString(int type)
		{
			switch (type)
			{
				case 2:
					return "character";

				case 4:
					return "numbering";

				case 1:
					return "paragraph";

				case 3:
					return "table";

				default:
					string s = "unknown type";
					throw new java.lang.RuntimeException(s);
			}
		}

		/// <summary>
		/// Resolves a style name through docHdr and returns that style's id, or null when no such
		/// style exists.
		/// </summary>
		private string  getStyleOrNull(string id)
		{
			net.obteren.document.ParaStyle style = docHdr.getStyle(id);
			if (style == null)
				return null;
			return style.getId();
		}
	}
}
