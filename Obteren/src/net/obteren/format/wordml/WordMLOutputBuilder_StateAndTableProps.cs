using java.io;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.util.xml;

namespace net.obteren.format.wordml {
	/// <summary>
	/// Constructs the report document from the data information and user construction document.
	/// Uses the builders standard syntax and constructs
	/// a MS Word 97 or higher document. It uses fonts and parahraph styles where it can for formating,
	/// but keeps most of the formating "by hand".
	/// </summary>
	public partial class WordMLOutputBuilder {

		/// <summary>
		/// Called to save teh state of the style sheet generation
		/// so far to be restored later when we return to this page. Used by page elements that cover
		/// 2+ pages.
		/// </summary>
		protected internal override void saveState() {
			// The base state is saved first and restoreState undoes it last, so the two stacks
			// stay in matching order.
			base.saveState();
			// DocState copies this writer's fields so restoreState can put them back for content
			// that spans pages.
			_wmlState.add(new DocState(this));
			// A fresh list is started after the snapshot, so blocks added after the save do not
			// change the saved list.
			blockElem = new ArrayList();
		}

		/// <summary>
		/// Generate the "headerReference" and "footerReference" elements for DocX.
		/// </summary>
		/// <param name="sectElem"> section element. </param>
		/// <param name="sectPropElem"> section properties element. </param>
		/// <exception cref="IOException"> </exception>
		private void writeHeaders2007(ElementSection sectElem, ITinyWriteElement sectPropElem) {
			// Slots 0-3 are headers and 4-7 footers; inside each group the order is default,
			// first, odd, even. A header that is not "first" or does not exist writes no
			// reference.
			for (int hdr = 0; hdr < 8; hdr++) {
				PageHeader header = sectElem.getHeader(hdr);
				if (!header.isFirst())
					continue;
				if (!header.exists())
					continue;
				// Slot 2 is written as "odd" and slot 3 as "even". Each slot maps to exactly one
				// reference element, so each type appears at most once per section.
				if (hdr == 0)
					hdrElem = sectPropElem.addElement("w:headerReference").addAttribute("w:type", "default").addAttribute("r:id", header.getId());
				else if (hdr == 2)
					hdrElem = sectPropElem.addElement("w:headerReference").addAttribute("w:type", "odd").addAttribute("r:id", header.getId());
				else if (hdr == 3)
					hdrElem = sectPropElem.addElement("w:headerReference").addAttribute("w:type", "even").addAttribute("r:id", header.getId());
				else if (hdr == 1)
					hdrElem = sectPropElem.addElement("w:headerReference").addAttribute("w:type", "first").addAttribute("r:id", header.getId());
				else if (hdr == 4)
					hdrElem = sectPropElem.addElement("w:footerReference").addAttribute("w:type", "default").addAttribute("r:id", header.getId());
				else if (hdr == 6)
					hdrElem = sectPropElem.addElement("w:footerReference").addAttribute("w:type", "odd").addAttribute("r:id", header.getId());
				else if (hdr == 7)
					hdrElem = sectPropElem.addElement("w:footerReference").addAttribute("w:type", "even").addAttribute("r:id", header.getId());
				else if (hdr == 5)
					hdrElem = sectPropElem.addElement("w:footerReference").addAttribute("w:type", "first").addAttribute("r:id", header.getId());
			}
		}

		/// <summary>
		/// Called to restore the state to what it was when a previous <CODE>saveState()</CODE>
		/// call was made. This will only restor exactly as it was before the save if you save
		/// and restore the sate in the same (or lower) loop. For example, if you
		/// saveState()...(i=0; i&lt;10;: I++ {gen }); restoreState();... then the call to
		/// restoreState() will put it in the state it was in before the save. Howver, if you
		/// have anything that has save states inside the gen() function, the restore
		/// state call after the following loop will NOT reset the state to what it was before
		/// the saveState(). This is due to the logic that hyperlinks have to open each time
		/// the "entire" link is on a page AND when a backward restore is done. At the end of
		/// a loop, the hyperlink state will be to left at end of the page... so even after
		/// the restore of the state, when internal link writes OFF can turn off some of the
		/// runs because we think they were left on.
		/// </summary>
		/// <seealso cref= #restoreState() </seealso>
		protected internal override void restoreState() {
			// This pops the most recent save, so every restoreState needs a saveState before it,
			// last in, first out. If the stack is empty, removeLast throws.
			var docState = (DocState)_wmlState.removeLast();
			docState.restore();
			// The base state is restored after the DocX state, in the reverse order of saveState.
			base.restoreState();
		}

		/// <summary>
		/// Create a format table style from the table props.
		/// This should be done for DocX templates only. </summary>
		/// <param name="tblElem"> current table element </param>
		/// <param name="tbl"> user table (or null if this is called as part of a style). </param>
		/// <param name="oldProps"> old table property set (we only update what is inconsistent). </param>
		/// <param name="props"> new table property set </param>
		/// <param name="styleType"> 0=regular table, 1= paragraph style, 2=character style </param>
		/// <exception cref="TinyException"> </exception>
		private void buildStyleTable(ITinyWriteElement tblElem, ElementTable tbl, ElementTableProps oldProps, ElementTableProps props, int styleType, TableStyles tstyles) {
			// styleType 3 is the value writeTableStyleProp passes for a conditional style. It gets
			// no tblStyle, tblpPr or tblLook, since those belong to the whole table.
			if ((object)props.getStyle() != null && styleType != 3)
				tblElem.addElement("w:tblStyle").addAttribute("w:val", docHdr.getStyle(props.getStyle()).getId());

			// table positioning
			ITinyWriteElement el;
			// Floating position is only written for a real table that is absolutely positioned.
			// Every attribute of tblpPr is optional and is added only when its source is set.
			if (tbl != null && tbl.isAbsPositioned() && styleType != 3) {
				el = tblElem.addElement("w:tblpPr");
				if (tbl.getProps().getTextSpacing() != null) {
					if (tbl.getProps().getTextSpacing().isLeftSet())
						el.addAttribute("w:leftFromText", java.lang.Integer.toString(tbl.getProps().getTextSpacing().getLeft()));
					if (tbl.getProps().getTextSpacing().isTopSet())
						el.addAttribute("w:topFromText", java.lang.Integer.toString(tbl.getProps().getTextSpacing().getTop()));
					if (tbl.getProps().getTextSpacing().isRightSet())
						el.addAttribute("w:rightFromText", java.lang.Integer.toString(tbl.getProps().getTextSpacing().getRight()));
					if (tbl.getProps().getTextSpacing().isBottomSet())
						el.addAttribute("w:bottomFromText", java.lang.Integer.toString(tbl.getProps().getTextSpacing().getBottom()));
				}
				// A relative anchor whose value is 0 writes no w:vertAnchor, so the default anchor
				// applies.
				if (tbl.positionVerticalRelative != null && tbl.positionVerticalRelative.getValue() != 0 && tbl.positionVerticalRelative != null)
					el.addAttribute("w:vertAnchor", tbl.positionVerticalRelative.getDocxPositionRelative());
				if (tbl.positionHorizontalRelative != null && tbl.positionHorizontalRelative.getValue() != 0 && tbl.positionHorizontalRelative != null)
					el.addAttribute("w:horzAnchor", tbl.positionHorizontalRelative.getDocxPositionRelative());
				if (tbl.left != null)
					el.addAttribute("w:tblpX", java.lang.Integer.toString(tbl.getLeft()));
				if (tbl.top != null)
					el.addAttribute("w:tblpY", java.lang.Integer.toString(tbl.getTop()));
				// A position value of '!' means no position, so no tblpXSpec is written.
				if (tbl.positionHorizontal != null && tbl.positionHorizontal.getValue() != '!')
					el.addAttribute("w:tblpXSpec", tbl.positionHorizontal.getDocxJustify());
				if (tbl.positionVertical != null && tbl.positionVertical.getValue() != '!')
					el.addAttribute("w:tblpYSpec", tbl.positionVertical.getDocxJustify());
			}

			// allow overlap
			if (styleType == 0 && props.getOverlap() != null)
				tblElem.addElement("w:tblOverlap").addAttribute("w:val", !props.getOverlap().booleanValue() ? "never" : "overlap");

			// LTR
			if (styleType == 0 && props.ltr != null && !props.ltr.booleanValue())
				tblElem.addElement("w:bidiVisual");

			// table band sizes
			if (tstyles != null) {
				// A band size of 0 means none is set, and no element is written for it.
				if (tstyles.getHorzBandSize() != 0)
					tblElem.addElement("w:tblStyleRowBandSize").addAttribute("w:val", java.lang.Integer.toString(tstyles.getHorzBandSize()));
				if (tstyles.getVertBandSize() != 0)
					tblElem.addElement("w:tblStyleColBandSize").addAttribute("w:val", java.lang.Integer.toString(tstyles.getVertBandSize()));
			}

			// width
			if (styleType == 0 && props.getCalculatedWidth().getWidth() != null) {
				el = tblElem.addElement("w:tblW");
				// A null tbl means a style is being built, so the width always goes through
				// convertWidth.
				if (tbl == null || props.getCalculatedWidth().getType().charValue() != 'd') {
					el.addAttribute("w:w", convertWidth(props));
				}
				else {
					// For a table of type 'd' with cell spacing, the outer spacing and the outside
					// left and right borders are taken out of the width. Example: width 9000,
					// spacing 20, left border 15, right border 15 gives 9000 - (20 + 15 + 15 + 20)
					// = 8930.
					int w = props.getCalculatedWidth().getWidth().intValue();

					// 2+ because we have a left/right outside border.
					int csz = tbl.getProps().getCalculatedCellSpacing();
					// Without cell spacing the width is written unchanged and the borders are not
					// subtracted.
					if (csz > 0)
						w -= csz + tbl.getProps().getCalculatedBorder().getLeft().getWidthTwips() + tbl.getProps().getCalculatedBorder().getRight().getWidthTwips() + csz;
					el.addAttribute("w:w", java.lang.Integer.toString(w));
				}
				el.addAttribute("w:type", props.getCalculatedWidth().getDocxType());
			}

			// cell spacing
			if (props.getCellSpacing() != null)
				tblElem.addElement("w:tblCellSpacing").addAttribute("w:w", java.lang.Integer.toString(props.getCellSpacing().intValue())).addAttribute("w:type", "dxa");

			// justification
			if (styleType == 0) {
				// In a regular table (styleType 0), tbl is dereferenced without a null check, so
				// this path needs a non-null tbl. If both a horizontal position and an alignment
				// are set, only the horizontal position is written as w:jc.
				if (tbl.positionHorizontal != null)
					tblElem.addElement("w:jc").addAttribute("w:val", tbl.positionHorizontal.getDocxJustify());
				else if (props.getAlignment() != null)
					tblElem.addElement("w:jc").addAttribute("w:val", props.getAlignment().getDocxJustify());
			}
			else {
				if (props.getAlignment() != null)
					tblElem.addElement("w:jc").addAttribute("w:val", props.getAlignment().getDocxJustify());
			}

			// left indent
			if (props.getLeftMargin() != null)
				tblElem.addElement("w:tblInd").addAttribute("w:w", java.lang.Integer.toString(props.getLeftMargin().intValue())).addAttribute("w:type", "dxa");

			// border
			if (props.getBorder() != null) {
				el = tblElem.addElement("w:tblBorders");
				if (props.getBorder().getTop() != null)
					attrBorder(el.addElement("w:top"), props.getBorder().getTop());
				if (props.getBorder().getLeft() != null)
					attrBorder(el.addElement("w:left"), props.getBorder().getLeft());
				if (props.getBorder().getBottom() != null)
					attrBorder(el.addElement("w:bottom"), props.getBorder().getBottom());
				if (props.getBorder().getRight() != null)
					attrBorder(el.addElement("w:right"), props.getBorder().getRight());
				if (props.getBorder().getHorizontal() != null)
					attrBorder(el.addElement("w:insideH"), props.getBorder().getHorizontal());
				if (props.getBorder().getVertical() != null)
					attrBorder(el.addElement("w:insideV"), props.getBorder().getVertical());
			}

			// background
			if (props.getBackground() != null)
				attrBackground(tblElem, props.getBackground());

			// autofit
			if (styleType == 0 && props.getAutoFit() != null)
				tblElem.addElement("w:tblLayout").addAttribute("w:type", !props.getAutoFit().booleanValue() ? "fixed" : "autofit");

			// padding
			if (props.getPadding() != null) {
				// A padding object with no side set writes no tblCellMar at all, so no empty
				// element is left in the output.
				if (props.getPadding().isBottomSet() || props.getPadding().isLeftSet() || props.getPadding().isRightSet() || props.getPadding().isTopSet()) {
					el = tblElem.addElement("w:tblCellMar");
					if (props.getPadding().isTopSet())
						el.addElement("w:top").addAttribute("w:w", java.lang.Integer.toString(props.getPadding().getTop())).addAttribute("w:type", "dxa");
					if (props.getPadding().isLeftSet())
						el.addElement("w:left").addAttribute("w:w", java.lang.Integer.toString(props.getPadding().getLeft())).addAttribute("w:type", "dxa");
					if (props.getPadding().isBottomSet())
						el.addElement("w:bottom").addAttribute("w:w", java.lang.Integer.toString(props.getPadding().getBottom())).addAttribute("w:type", "dxa");
					if (props.getPadding().isRightSet())
						el.addElement("w:right").addAttribute("w:w", java.lang.Integer.toString(props.getPadding().getRight())).addAttribute("w:type", "dxa");
				}
			}

			// "show" apply
			if (props.getTblStyleProps() != null && styleType != 3) {
				el = tblElem.addElement("w:tblLook");
				if (props.getTblStyleProps().getFirstRow() != null)
					el.addAttribute("w:firstRow", attrOnOff(props.getTblStyleProps().getFirstRow().booleanValue()));
				if (props.getTblStyleProps().getLastRow() != null)
					el.addAttribute("w:lastRow", attrOnOff(props.getTblStyleProps().getLastRow().booleanValue()));
				if (props.getTblStyleProps().getFirstCol() != null)
					el.addAttribute("w:firstColumn", attrOnOff(props.getTblStyleProps().getFirstCol().booleanValue()));
				if (props.getTblStyleProps().getLastCol() != null)
					el.addAttribute("w:lastColumn", attrOnOff(props.getTblStyleProps().getLastCol().booleanValue()));
				if (props.getTblStyleProps().getDontRowBand() != null)
					el.addAttribute("w:noHBand", attrOnOff(props.getTblStyleProps().getDontRowBand().booleanValue()));
				if (props.getTblStyleProps().getDontColBand() != null)
					el.addAttribute("w:noVBand", attrOnOff(props.getTblStyleProps().getDontColBand().booleanValue()));
			}
		}

		/// <summary>
		/// Checks if there are row properties we need to add to the style... this
		/// stops us from creating loads of blank style table elements. </summary>
		/// <param name="props"> new table property set </param>
		/// <param name="oldProps"> old table property set (we only update what is inconsistent). </param>
		private bool addRowStyleProps(ElementRowProps props, ElementRowProps oldProps) {
			// This mirrors the checks buildStyleRow makes. Returning true here when buildStyleRow
			// would write nothing leaves an empty trPr; a property missing from this list never
			// gets written.
			if (props.getCellsBefore() != 0)
				return true;
			if (props.getCellsAfter() != 0)
				return true;
			if (props.getKeepTogether() != null)
				return true;
			if (props.getHeight() != null)
				return true;
			if (props.getHeader() != null)
				return true;
			// A header flag that the old props had and the new props dropped still counts, so
			// buildStyleRow can write an explicit "off".
			if (oldProps.getHeader() != null && props.getHeader() == null)
				return true;
			if (props.getCellSpacing() != null)
				return true;
			return props.getAlign() != null;
		}

		/// <summary>
		/// Create a format table style from the row props.
		/// This should be done for DocX templates only. Note <b>newProps</b> are the base
		/// here and we only build until we match all of them. </summary>
		/// <param name="rowElem"> current row element (use null for table style) </param>
		/// <param name="tblProps"> old table row property set (we build what is in "new" different).
		/// will usually have some of the same settings, but not necessarily (we set "default" if we
		/// need it).
		/// </param>
		/// <param name="row"> user row (or null if this is called as part of a style). </param>
		/// <param name="newProps"> new table row property set </param>
		/// <exception cref="TinyException"> </exception>
		private void buildStyleRow(ITinyWriteElement rowElem, ElementRowProps tblProps, ElementRow row, ElementRowProps newProps) {
			if (newProps.getCellsBefore() != 0)
				rowElem.addElement("w:gridBefore").addAttribute("w:val", java.lang.Integer.toString(newProps.getCellsBefore()));
			if (newProps.getCellsAfter() != 0)
				rowElem.addElement("w:gridAfter").addAttribute("w:val", java.lang.Integer.toString(newProps.getCellsAfter()));
			// The width before or after a row is only written when it goes with a grid-cell count.
			// A twips value with no cell count is ignored.
			if (newProps.getCellsBefore() != 0 && newProps.getTwipsBefore() != 0)
				rowElem.addElement("w:wBefore").addAttribute("w:w", java.lang.Integer.toString(newProps.getTwipsBefore())).addAttribute("w:type", "dxa");
			if (newProps.getCellsAfter() != 0 && newProps.getTwipsAfter() != 0)
				rowElem.addElement("w:wAfter").addAttribute("w:w", java.lang.Integer.toString(newProps.getTwipsAfter())).addAttribute("w:type", "dxa");
			if (newProps.getKeepTogether() != null)
				rowElem.addElement("w:cantSplit").addAttribute("w:val", !newProps.getKeepTogether().booleanValue() ? "off" : "on");
			if (newProps.getHeight() != null) {
				string heightDef = "w:hRule";
				string hTyp = "atLeast";
				// The sign of the calculated height sets the rule. 300 gives atLeast 300, -300
				// gives exact 300, and 0 gives auto with value 0.
				if (newProps.getCalculatedHeight() > 0)
					rowElem.addElement("w:trHeight").addAttribute("w:val", java.lang.Integer.toString(newProps.getCalculatedHeight())).addAttribute(heightDef, hTyp);
				else if (newProps.getCalculatedHeight() < 0)
					rowElem.addElement("w:trHeight").addAttribute("w:val", java.lang.Integer.toString(-newProps.getCalculatedHeight())).addAttribute(heightDef, "exact");
				else
					rowElem.addElement("w:trHeight").addAttribute("w:val", "0").addAttribute(heightDef, "auto");
			}
			if (newProps.getHeader() != null)
				rowElem.addElement("w:tblHeader").addAttribute("w:val", !newProps.getHeader().booleanValue() ? "off" : "on");
			// This turns off a header that the old props set and the new props no longer set, so
			// the setting is not inherited.
			if (tblProps.getHeader() != null && newProps.getHeader() == null)
				rowElem.addElement("w:tblHeader").addAttribute("w:val", "off");
			if (newProps.getCellSpacing() != null)
				rowElem.addElement("w:tblCellSpacing").addAttribute("w:w", java.lang.Integer.toString(newProps.getCellSpacing().intValue())).addAttribute("w:type", "dxa");
			if (newProps.getAlign() != null)
				rowElem.addElement("w:jc").addAttribute("w:val", newProps.getAlign().getDocxJustify());
		}

		/// <summary>
		/// Create a format table style from the cell props. This should be done for DocX
		/// templates only. Note <b>newProps</b> are the base here and we only build until we match
		/// all of them.
		/// </summary>
		/// <param name="cellElem"> current cell element </param>
		/// <param name="oldProps"> old table cell property set (we build what is in "new" different.
		/// Will usually have some of the same settings, but not necessarily (we set "default" if we
		/// need it).
		/// </param>
		/// <param name="newProps"> new table cell property set </param>
		/// <param name="mergeStop"> true for vertically merged rows and not the first row. In
		/// that case there should be no width or borders. </param>
		/// <exception cref="TinyException"> </exception>
		private void buildStyleCellWidth(ITinyWriteElement cellElem, ElementCellProps oldProps, ElementCellProps newProps, bool mergeStop) {
			// A cell that is not a merge continuation always gets tcW. A continuation cell gets
			// tcW only when its width type or width object differs from the old props. Both are
			// compared by reference, not by value.
			if (!mergeStop || oldProps.getCalculatedWidth().getType() != newProps.getCalculatedWidth().getType() || oldProps.getCalculatedWidth().getWidth() != newProps.getCalculatedWidth().getWidth()) {
				ITinyWriteElement el = cellElem.addElement("w:tcW");
				// Type 'u' writes a width of 0 whatever the stored width is.
				if (newProps.getCalculatedWidth().getType().charValue() == 'u')
					el.addAttribute("w:w", "0");
				else
					el.addAttribute("w:w", java.lang.Integer.toString(newProps.getCalculatedWidth().getWidth().intValue()));
				el.addAttribute("w:type", newProps.getCalculatedWidth().getDocxType());
			}
		}

		/// <summary>
		/// Create a format table style from the cell props. This should be done for DocX
		/// templates only. Note <b>newProps</b> are the base here and we only build until we match
		/// all of them.
		/// </summary>
		/// <param name="cellElem"> current cell element </param>
		/// <param name="newProps"> new table cell property set </param>
		/// <exception cref="TinyException"> </exception>
		private void buildStyleCellBorders(ITinyWriteElement cellElem, ElementCellProps newProps) {
			// With no border, no empty tcBorders element is written.
			if (newProps.getBorder() == null)
				return;
			ITinyWriteElement el = cellElem.addElement("w:tcBorders");
			if (newProps.getBorder().getTop() != null)
				attrBorder(el.addElement("w:top"), newProps.getBorder().getTop());
			if (newProps.getBorder().getLeft() != null)
				attrBorder(el.addElement("w:left"), newProps.getBorder().getLeft());
			if (newProps.getBorder().getBottom() != null)
				attrBorder(el.addElement("w:bottom"), newProps.getBorder().getBottom());
			if (newProps.getBorder().getRight() != null)
				attrBorder(el.addElement("w:right"), newProps.getBorder().getRight());
			if (newProps.getBorder().getHorizontal() != null)
				attrBorder(el.addElement("w:insideH"), newProps.getBorder().getHorizontal());
			if (newProps.getBorder().getVertical() != null)
				attrBorder(el.addElement("w:insideV"), newProps.getBorder().getVertical());
		}

		/// <summary>
		/// Create a format table style from the cell props. This should be done for DocX
		/// templates only. Note <b>newProps</b> are the base here and we only build until we match
		/// all of them.
		/// </summary>
		/// <param name="cellElem"> current cell element </param>
		/// <param name="newProps"> new table cell property set </param>
		/// <exception cref="TinyException"> </exception>
		private void buildStyleCellBkgndPadDir(ITinyWriteElement cellElem, ElementCellProps newProps) {
			if (newProps.getBackground() != null)
				attrBackground(cellElem, newProps.getBackground());
			if (newProps.getWrapText() != null)
				cellElem.addElement("w:noWrap").addAttribute("w:val", attrOnOff(!newProps.getWrapText().booleanValue()));
			if (newProps.getPadding() != null) {
				if (newProps.getPadding().isBottomSet() || newProps.getPadding().isLeftSet() || newProps.getPadding().isRightSet() || newProps.getPadding().isTopSet()) {
					ITinyWriteElement tblElem = cellElem.addElement("w:tcMar");
					if (newProps.getPadding().isTopSet())
						tblElem.addElement("w:top").addAttribute("w:w", java.lang.Integer.toString(newProps.getPadding().getTop())).addAttribute("w:type", "dxa");
					if (newProps.getPadding().isLeftSet())
						tblElem.addElement("w:left").addAttribute("w:w", java.lang.Integer.toString(newProps.getPadding().getLeft())).addAttribute("w:type", "dxa");
					if (newProps.getPadding().isBottomSet())
						tblElem.addElement("w:bottom").addAttribute("w:w", java.lang.Integer.toString(newProps.getPadding().getBottom())).addAttribute("w:type", "dxa");
					if (newProps.getPadding().isRightSet())
						tblElem.addElement("w:right").addAttribute("w:w", java.lang.Integer.toString(newProps.getPadding().getRight())).addAttribute("w:type", "dxa");
				}
			}
			if (newProps.getTextDirection() != null)
				cellElem.addElement("w:textDirection").addAttribute("w:val", newProps.getTextDirection().getDocxValue(reportType));
			if (newProps.getFitText() != null)
				cellElem.addElement("w:tcFitText").addAttribute("w:val", attrOnOff(newProps.getFitText().booleanValue()));
			// With no vertical alignment of its own, the cell uses the calculated alignment only
			// when the output is not from a DocX template. Otherwise it writes no vAlign and the
			// template style applies.
			if (newProps.getVertAlignment() != null)
				cellElem.addElement("w:vAlign").addAttribute("w:val", convertVertAlign(newProps.getVertAlignment().getValue()));
			else if (!docHdr.isDocxTemplate())
				cellElem.addElement("w:vAlign").addAttribute("w:val", convertVertAlign(newProps.getCalculatedVerticalAlignment().getValue()));
		}

		/// <summary>
		/// Create a format table style using the user's word settings for the specified style
		/// and conditional formatting. </summary>
		/// <param name="styleElem"> current table style element </param>
		/// <param name="tableStyle"> user style settings </param>
		/// <param name="condProp"> which conditional (ie - firstRow, firstCol, etc.) </param>
		/// <exception cref="TinyException"> </exception>
		private void writeTableStyleProp(ITinyWriteElement styleElem, TableStyle tableStyle, string condProp) {
			if (tableStyle == null)
				return;
			// Every conditional style writes pPr, rPr, tblPr and tcPr even when they are empty.
			// trPr is written only when addRowStyleProps finds a row setting.
			ITinyWriteElement tstyleElem = styleElem.addElement("w:tblStylePr").addAttribute("w:type", condProp);
			buildStylePara(tstyleElem.addElement("w:pPr"), tableStyle.getParaProps(), false);
			buildStyleChar(tstyleElem.addElement("w:rPr"), charPlain, tableStyle.getRunProps(), true, true);
			// The old props built from the style itself are the baseline, and styleType 3 leaves
			// out the whole-table elements.
			buildStyleTable(tstyleElem.addElement("w:tblPr"), null, new ElementTableProps(tableStyle), tableStyle.getTableProps(), 3, null); // table style

			// cell settings...
			ITinyWriteElement cellElem = tstyleElem.addElement("w:tcPr");
			buildStyleCellBorders(cellElem, tableStyle.getCellProps()); // borders
			buildStyleCellBkgndPadDir(cellElem, tableStyle.getCellProps()); // background/padd etc

			// row settings...
			ElementRowProps newProps = tableStyle.getRowProps();
			// Props built from the style stand for "no changes", so only the settings
			// tableStyle.getRowProps() holds are written.
			ElementRowProps oldProps = new ElementRowProps(tableStyle); // no changes, so all default
			if (addRowStyleProps(newProps, oldProps))
				buildStyleRow(tstyleElem.addElement("w:trPr"), oldProps, null, newProps);
		}

		/// <summary>
		/// Writes the pending text run to the current paragraph, reopening a hyperlink first
		/// if the previous run was a link.
		/// </summary>
		/// <exception cref="TinyException"> </exception>
		private void writeText() {
			// After a hyperlink was closed, for example when a page break ends a link, it is
			// opened again before more text. The paragraph is pushed first so the link can later
			// pop back to it.
			if (restartLink && linkOn != null) {
				// Clearing the flag before writeHyperlink keeps the link from being opened twice
				// for the same text.
				restartLink = false;
				stack.push(paraElem);
				writeHyperlink(linkOn);
			}
			// An empty buffer writes no run, but the buffer is still cleared and the paragraph is
			// still marked as not empty.
			if (textRun.length() > 0) {
				ITinyWriteElement runElem = paraElem.addElement("w:r");
				buildStyleChar(runElem.addElement("w:rPr"), charOut, charState, false, false);
				ITinyWriteElement textElem = runElem.addElement("w:t");
				// For report type 8, xml:space="preserve" keeps leading and trailing spaces in the
				// run. Without it, XML readers may trim them.
				if (reportType == 8)
					textElem.addAttribute("xml:space", "preserve");
				textElem.setText(textRun.toString());
			}
			// The buffer is emptied so the same text is never written twice.
			textRun.delete(0, textRun.length());
			emptyPara = false;
		}

		/// <summary>
		/// Writes the "footnotePr" element.
		/// </summary>
		/// <param name="parentElem"> element to add the footnote properties to. </param>
		/// <param name="footnotePr"> footnote properties. </param>
		/// <param name="writeIds"> true to also write the footnote ids. </param>
		/// <exception cref="TinyException"> </exception>
		private void writeFootnotePr(ITinyWriteElement parentElem, FootnoteProperty footnotePr, bool writeIds) {
			// Footnote properties are only written when they are set and the document has
			// footnotes. Otherwise nothing is added, not even an empty footnotePr.
			if (footnotePr.isSet() && docHdr.hasFootnotes()) {
				ITinyWriteElement el = parentElem.addElement("w:footnotePr");
				if (footnotePr.getPos().isSet())
					el.addElement("w:pos").addAttribute("w:val", footnotePr.getDocxPos());
				if (footnotePr.numFmt != null)
					el.addElement("w:numFmt").addAttribute("w:val", footnotePr.getNumFmt().getDocxNumType());
				if (footnotePr.getNumStart().isSet())
					el.addElement("w:numStart").addAttribute("w:val", java.lang.Integer.toString(footnotePr.getNumStart().getValue()));
				if (footnotePr.getNumRestart().isSet())
					el.addElement("w:numRestart").addAttribute("w:val", footnotePr.getDocxNumRestart());
				// The ids are written in iterator order, one w:footnote element each.
				if (writeIds) {
					Iterator it = footnotePr.iterator();
					while (it.hasNext()) {
						java.lang.Integer id = (java.lang.Integer)it.next();
						el.addElement("w:footnote").addAttribute("w:id", id.toString());
					}
				}
			}
		}

		/// <summary>
		/// Returns the DocX section break type for the break kind.
		/// </summary>
		/// <param name="breakType"> the section break kind. </param>
		private string getSectionBreak(int breakType) {
			// Kinds 1-4 have their own break types. Any other value, including 0 and unknown
			// kinds, gives a continuous break.
			switch (breakType) {
				case 1:
					return "nextPage";
				case 2:
					return "evenPage";
				case 3:
					return "oddPage";
				case 4:
					return "nextColumn";
				default:
					return "continuous";
			}
		}

	}
}
