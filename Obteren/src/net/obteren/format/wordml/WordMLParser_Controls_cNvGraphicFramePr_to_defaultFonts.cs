/*
 * Element handlers for the WordML parser react to the start and end of XML elements by updating
 * shared parser state: the current drawing, the top shape, the current paragraph's character and
 * paragraph properties, the current section and the document header. Several handlers bracket an
 * XML fragment, creating a properties holder and calling startFragment at the start and storing
 * completeFragment's result on that same holder at the end, so both calls must find the same
 * target. Others switch the parser's process control to a child map, so nested elements go to
 * matching handlers. colsControl and colControl share the parser's columns list: cols resets it,
 * each col appends, and the end of cols folds the list into the section.
 */
using System;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.drawing;
using net.obteren.document.element.word;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;
using net.obteren.tags;

namespace net.obteren.format.wordml {

public partial class WordMLParser {
	internal partial class cNvGraphicFramePrControl : WordMLParser.WordMLControl {
		private cNvGraphicFramePrControl() {
		}
	}

	/// <summary>
	/// Needs curDrawing to be set at both the start and the end of the element, because the holder
	/// created at the start is read back from curDrawing when the fragment is stored.
	/// </summary>
	internal class cNvGrpSpPrControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			outerInstance.curDrawing.setNVGroupShapeProperties(new NVGroupShapeProperties());
			startFragment(outerInstance);
		}

		internal override void endElement(WordMLParser outerInstance, string CN) {
			outerInstance.curDrawing.getNVGroupShapeProperties().setXml(completeFragment(outerInstance));
		}
	}

	/// <summary>
	/// Picks the picture to name in priority order: the top shape, else curDrawing, else the top
	/// block's pictOn.
	/// </summary>
	internal class cNvPrControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			net.obteren.document.element.ElementPict pict;
			if (outerInstance.getTopShape() != null)
				pict = outerInstance.getTopShape();
			else if (outerInstance.curDrawing != null)
				pict = outerInstance.curDrawing;
			else
				pict = outerInstance.getTopBlock().pictOn;
			net.obteren.env.TRAP.trap(pict == null);

			// set possible name, description...
			if (attrs.contains("name"))
				pict.setName(attrs.getValue("name"));
			if (attrs.contains("descr"))
				pict.setDescription(attrs.getValue("descr"));

			// save start of NVshape tag (this is under IMAGE description), so we can write as XML when we have it complete later
			if (outerInstance.getTopShape() != null) {
				outerInstance.getTopShape().setNVProperties(new NVProperties());
				startFragment(outerInstance);
			}
			else if (outerInstance.curDrawing != null) {
				outerInstance.curDrawing.setNVProperties(new NVProperties());
				startFragment(outerInstance);
			}

			// The children of the non-visual properties (a:extLst).
			outerInstance.setProcessControl(WordMLParser.cNvPrMap);
		}

		/// <summary>
		/// Mirrors the branch order of startElement, so the completed fragment goes to the holder
		/// created there; with only pictOn set, nothing is stored.
		/// </summary>
		internal override void endElement(WordMLParser outerInstance, string CN) {
			if (outerInstance.getTopShape() != null)
				outerInstance.getTopShape().getNVProperties().setXml(completeFragment(outerInstance));
			else if (outerInstance.curDrawing != null)
				outerInstance.curDrawing.getNVProperties().setXml(completeFragment(outerInstance));
		}
	}

	/// <summary>
	/// Assumes a top shape exists at both ends; the properties holder created here is the one whose
	/// XML is set in endElement.
	/// </summary>
	internal class cNvSpPrControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			outerInstance.getTopShape().setNVShapeProperties(new NVShapeProperties());
			startFragment(outerInstance);
		}

		internal override void endElement(WordMLParser outerInstance, string CN) {
			outerInstance.getTopShape().getNVShapeProperties().setXml(completeFragment(outerInstance));
		}
	}

	internal class colControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// w:space is optional and becomes 0 when absent, while w:w is always parsed. For
			// example, w:w="4320" with no w:space adds ColumnProps(4320, 0).
			string W = attrs.getValue("w:space");
			int space = W != null ? java.lang.Integer.parseInt(W) : 0;
			int w = java.lang.Integer.parseInt(attrs.getValue("w:w"));
			outerInstance.columns.add(new ColumnsProperty.ColumnProps(w, space));
		}
	}

	internal class colorControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// The theme tint and shade are converted only when present and passed as null
			// otherwise, so a plain w:val color yields ColorProperty(val, null, null, null).
			string col = attrs.getValue("w:val");
			string col2 = attrs.getValue("w:themeColor");
			string tint = attrs.getValue("w:themeTint");
			string shade = attrs.getValue("w:themeShade");
			ElementChar pc = outerInstance.getCurParaStatus().getChar();
			pc.setForeColor(new ColorProperty(col, col2, (tint != null ? ColorProperty.convertDocxThemeTint(tint) : null), (shade != null ? ColorProperty.convertDocxThemeShade(shade) : null)));
		}
	}

	internal class colsControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// Each attribute stays null when absent instead of taking a default, so
			// ColumnsProperty receives unspecified values as null; the boolean ones go through
			// isOnValue.
			string val = attrs.getValue("w:equalWidth");
			java.lang.Boolean equalWidth = (val != null ? java.lang.Boolean.valueOf(WordMLParser.isOnValue(val)) : null);
			val = attrs.getValue("w:num");
			java.lang.Integer num = (val != null ? java.lang.Integer.valueOf(val) : null);
			val = attrs.getValue("w:sep");
			java.lang.Boolean separator = (val != null ? java.lang.Boolean.valueOf(WordMLParser.isOnValue(val)) : null);
			val = attrs.getValue("w:space");
			java.lang.Integer space = (val != null ? java.lang.Integer.valueOf(val) : null);
			outerInstance.currentSection.setColumns(new ColumnsProperty(equalWidth, num, separator, space, null));

			// The shared list is created on first use and cleared later, so col entries from an
			// earlier section are not carried into this one.
			if (outerInstance.columns == null)
				outerInstance.columns = new java.util.ArrayList();
			else
				outerInstance.columns.clear();
			outerInstance.setProcessControl(WordMLParser.colsMap);
		}

		internal override void endElement(WordMLParser outerInstance, string CN) {
			// The column list replaces the section's columns only when at least one col child was
			// read; nulls go in the other four override slots, so a cols element without children
			// keeps the property built in startElement.
			if (outerInstance.columns.size() > 0)
				outerInstance.currentSection.setColumns(
						outerInstance.currentSection.getColumns().dupWithOverrides(null, null, null, null, outerInstance.columns));
		}
	}

	internal class compatControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			outerInstance.setProcessControl(WordMLParser.compatMap);
		}
	}

	internal class compatSettingControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			 var name = attrs.getValue("w:name");
				var val = attrs.getValue("w:val");
				// The name is compared after lowercasing, so any letter case matches, and the mode
				// is parsed as an integer only when w:val is present.
				if ((name != null) && (java.lang.String.instancehelper_toLowerCase(name) == "compatibilitymode") && (val != null))
					outerInstance.doc.getHeader().getCompatibilityMode().setValue(java.lang.Integer.parseInt(val));
		}
	}

	internal class consecutiveHyphenLimit : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			string val = attrs.getValue("w:val");
			// w:val is parsed as an integer with no null check, so this element is expected to
			// carry it.
			outerInstance.doc.getHeader().getHyphenateConsecutiveLines().setValue(java.lang.Integer.parseInt(val));
		}
	}

	internal class contextualSpacingControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// w:val is passed straight to isOnValue, so how an absent value is treated
			// depends on that conversion.
			outerInstance.getCurParaStatus().getPara().getProps().setContextualSpacing(java.lang.Boolean.valueOf(WordMLParser.isOnValue(attrs.getValue("w:val"))));
		}
	}

	internal class continuationSeparatorControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// Appends a symbol element built with the value 4 to the current paragraph's children.
			outerInstance.getCurParaStatus().getChildren().add(new ElementSymbol(4));
		}
	}

	internal class CoreFilePropertiesControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// The base handling runs first, then later child elements are routed through
			// corePropertiesMap.
			base.startElement(outerInstance,  CN, attrs);
			outerInstance.setProcessControl(WordMLParser.corePropertiesMap);
		}
	}

	internal class csControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// With no w:val the property is set to true, so a bare element turns it on; otherwise
			// isOnValue decides.
			var val = attrs.getValue("w:val");
				net.obteren.env.TRAP.trap(val != null);
				if (val != null)
					outerInstance.getCurParaStatus().getChar().cs = java.lang.Boolean.valueOf(WordMLParser.isOnValue(val));
				else {
					outerInstance.getCurParaStatus().getChar().cs = java.lang.Boolean.valueOf(true);
				}
		}
	}

	internal class cubicBezToControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			// Adds an empty cubic Bezier operation to the top shape's current path and routes the
			// following point elements through ptMap.
			outerInstance.getTopShape().currentPath().add(new ElementShape.Path.CubicBezToOp());
			outerInstance.setProcessControl(WordMLParser.ptMap);
		}
	}

	internal class custGeomControl : WordMLParser.WordMLControl {
		internal override void startElement(WordMLParser outerInstance,  string CN, OfficeMLParserBase.OfficeMLAttributes attrs) {
			outerInstance.setProcessControl(WordMLParser.custGeomMap);
		}
	}

	internal partial class defaultFontsControl : WordMLParser.WordMLControl {
		/// <summary>
		/// Skips null or empty names and creates a font only when the header lookup by name returns
		/// null, so a name given twice adds only one font entry.
		/// </summary>
		private void setFont(WordMLParser outerInstance,  string FontName) {
			if ((FontName == null) || (java.lang.String.instancehelper_length(FontName) == 0))
				return;

			// find font in our doc that matches
			var curfi = outerInstance.doc.getHeader().getFont(FontName);
			if (curfi != null) {
				// it's already in the list
				return;
			}

			outerInstance.createFont(FontName);
		}
	}
}
}
