/*
 * Element handlers for a WordML parser. Each control overrides startElement, and some also
 * override endElement, to read the element's attributes and write into state held by the parser:
 * the current shape, the paragraph status, seven border fields, the current section and the block
 * stack. Most handlers call setChildControls in startElement, so the controls in the returned map
 * handle the nested elements. Borders go through the border fields and are then handed at
 * endElement to the first entry of the paragraph status's border stack. pControl pushes its
 * paragraph properties onto that stack at start and pops them at end. Page-setup handlers write
 * margins, paper size and page numbering directly into the current section.
 */
using System;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class pathControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Reads the optional "w" and "h" attributes and opens a path on the parser's current
			/// shape with them. It then installs the path child map so the path's nested elements
			/// are routed to their own controls. An attribute that is absent is passed to startPath
			/// as null. An attribute that is present but not numeric makes Integer.valueOf throw
			/// NumberFormatException.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 36, 135, 127, 2, 127, 2, 109, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// For example, w="21600" becomes a boxed 21600, while a missing "w" stays null.
				global::java.lang.Integer integer = !attributes.contains("w") ? null : global::java.lang.Integer.valueOf(attributes.getValue("w"));
				global::java.lang.Integer integer2 = !attributes.contains("h") ? null : global::java.lang.Integer.valueOf(attributes.getValue("h"));
				WordMLParser.getShape(parser).startPath(integer, integer2);
				WordMLParser.setChildControls(parser, WordMLParser.getPathMap());
			}

			/// <summary>
			/// Closes the path opened in startElement. This relies on getShape returning the same
			/// shape object at both ends of the element.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 36, 143, 109 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				WordMLParser.getShape(parser).endPath();
			}
		}

		/// <summary>
		/// Handles the path-list element. It only switches the child controls to the path-list map
		/// and adds no end-of-element behaviour.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pathLstControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// The constructor that takes the access argument ignores it. It only chains to the
			/// private constructor, which passes null to the base control. The other controls here
			/// follow the same pair.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(9455)]
			internal pathLstControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(9455)]
			private pathLstControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 36, 128, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.setChildControls(parser, WordMLParser.getPathLstMap());
			}
		}

		/// <summary>
		/// Collects a paragraph's border settings. startElement resets the shared border fields,
		/// nested elements fill them in, and endElement copies the result onto the properties at
		/// the front of the border stack.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pBdrControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(3039)]
			internal pBdrControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(3039)]
			private pBdrControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 171, 112, 107, 104, 47, 149 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The child map must be in place before the nested side elements arrive, because
				// those elements are what fill the border fields.
				WordMLParser.setChildControls(parser, WordMLParser.getPBdrMap());
				// The setters are nested, so null goes first into setBrdrBetween and each setter's
				// return value feeds the next setter out. When each setter returns the value it
				// stores, all seven fields are null before any nested element runs. Borders from
				// an earlier pBdr therefore do not leak into this one.
				WordMLParser.setBrdrLeft(parser, WordMLParser.setBrdrTop(parser, WordMLParser.setBrdrRight(parser, WordMLParser.setBrdrBottom(parser, WordMLParser.setBrdrHorizontal(parser, WordMLParser.setBrdrVertical(parser, WordMLParser.setBrdrBetween(parser, null)))))));
			}

			/// <summary>
			/// The base endElement runs first. Only then are the seven fields read and handed over
			/// together, in the order left, top, right, bottom, horizontal, vertical, between.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 171, 119, 104, 118, 116, 55, 135 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				base.endElement(parser, tagName);
				// The front of the border stack is the props object pushed by
				// pControl.startElement for the enclosing paragraph. The cast fails if the front
				// entry does not implement IBorderProps.
				global::net.obteren.document.IBorderProps borderProps = (global::net.obteren.document.IBorderProps)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
				borderProps.setBorder(WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
			}
		}

		/// <summary>
		/// Drives a whole paragraph. startElement opens it and pushes its properties onto the
		/// border stack. endElement finishes styling, restores the saved paragraph status and
		/// closes the paragraph.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(4665)]
			internal pControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4665)]
			private pControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 177, 203, 102, 141, 107, 127, 3 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// startPara runs first, so getParaOn in the lines below returns the new paragraph
				// rather than the previous one.
				WordMLParser.startPara(parser);
				// The flag starts false for every paragraph. endElement uses it to tell whether
				// any run appeared inside this paragraph.
				WordMLParser.ParaStatus.setHitRunInPara(WordMLParser.getParaStatus(parser), false);
				WordMLParser.setChildControls(parser, WordMLParser.getPMap());
				// addFirst makes these props the front entry of the border stack, which is where
				// pBdrControl.endElement looks for them. endElement removes them again with
				// removeFirst.
				WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).addFirst(WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps());
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 177, 212, 114, 166, 117, 177, 127, 2, 150, 118, 219, 118, 109, 113, 134, 109, 237, 69, 134, 124, 109, 159, 4 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				// Styling is applied here only when nothing inside the paragraph has already
				// applied it, so the style is never applied twice.
				if (!WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).isStyleApplied())
				{
					WordMLParser.applyParaStyle(parser);
				}
				if (WordMLParser.isCollapsedPara(parser) && WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)) != null)
				{
					WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).setCollapsed(true);
				}
				// This covers the case where no run was seen and the body's first element is a
				// character element. That element then takes the paragraph's bullet run
				// properties. The size check keeps getFirst from running on an empty body.
				if (!WordMLParser.ParaStatus.getHitRunInPara(WordMLParser.getParaStatus(parser)) && WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).size() >= 1 && WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).getFirst() is global::net.obteren.document.element.ElementChar)
				{
					global::net.obteren.document.element.ElementChar elementChar = (global::net.obteren.document.element.ElementChar)WordMLParser.ParaStatus.getBodyOn(WordMLParser.getParaStatus(parser)).getFirst();
					elementChar.assign(WordMLParser.ParaStatus.getParaOn(WordMLParser.getParaStatus(parser)).getProps().getBulletRunProps());
				}
				// The charPara of the last entry on the paragraph status stack is captured before
				// restoreParaStatus runs. After the restore, that value can still be put back when
				// the restored status has no charPara of its own.
				global::net.obteren.document.element.ElementChar savedCharPara = WordMLParser.ParaStatus.getCharPara((global::net.obteren.format.wordml.WordMLParser.ParaStatus)WordMLParser.getParaStatusStack(parser).getLast());
				// While a field status is active, the border stack is not popped and the paragraph
				// status is not restored, so both carry on past the end of this paragraph.
				if (WordMLParser.ParaStatus.getFieldStatus(WordMLParser.getParaStatus(parser)) == null)
				{
					// This pop pairs with the addFirst in startElement. It must come before
					// restoreParaStatus because getParaStatus returns a different status
					// afterwards.
					WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).removeFirst();
					WordMLParser.restoreParaStatus(parser);
					if (WordMLParser.ParaStatus.getCharPara(WordMLParser.getParaStatus(parser)) == null)
					{
						WordMLParser.ParaStatus.setCharPara(WordMLParser.getParaStatus(parser), savedCharPara);
					}
				}
				// finishPara runs in every case, whether or not the status was restored.
				WordMLParser.finishPara(parser);
				// For any SDT mode other than 3 or 2, the field status and the three character
				// pointers are cleared. In mode 2 or 3 they survive into what follows.
				if (WordMLParser.SdtStatus.getMode(WordMLParser.getSdtStatusOn(parser)) != 3 && WordMLParser.SdtStatus.getMode(WordMLParser.getSdtStatusOn(parser)) != 2)
				{
					WordMLParser.ParaStatus.setFieldStatus(WordMLParser.getParaStatus(parser), null);
					// The nested setters clear charOn first. Each return value is then passed
					// outward to setCharLast and setCharPara.
					WordMLParser.ParaStatus.setCharPara(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.setCharLast(WordMLParser.getParaStatus(parser), WordMLParser.ParaStatus.setCharOn(WordMLParser.getParaStatus(parser), null)));
				}
			}
		}

		/// <summary>
		/// Records page-border display and offset settings. It reuses the paragraph border child
		/// map for the side elements and writes everything onto the section at the front of the
		/// border stack.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgBordersControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8436)]
			internal pgBordersControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8436)]
			private pgBordersControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 32, 133, 114, 114, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// A missing attribute stores null, which endElement treats like an empty value.
				WordMLParser.setBrdrDisplay(parser, attributes.getValue("w:display"));
				WordMLParser.setBrdrOffsetFrom(parser, attributes.getValue("w:offsetFrom"));
				// The same child map as pBdrControl is used, so the nested side elements fill the
				// same seven parser border fields.
				WordMLParser.setChildControls(parser, WordMLParser.getPBdrMap());
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 32, 141, 122, 97, 118, 127, 1, 55, 167 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				// The element is skipped when both display and offsetFrom are null or empty, and
				// the side borders are then never applied. A single non-empty value is enough to
				// continue.
				if (global::net.obteren.util.StringUtils.isNullOrEmpty(WordMLParser.getBrdrDisplay(parser)) && global::net.obteren.util.StringUtils.isNullOrEmpty(WordMLParser.getBrdrOffsetFrom(parser)))
				{
					return;
				}
				// The cast requires the front of the border stack to be an ElementSection at this
				// point. Any other entry makes the cast throw.
				global::net.obteren.document.element.ElementSection elementSection = (global::net.obteren.document.element.ElementSection)WordMLParser.ParaStatus.getBorderStack(WordMLParser.getParaStatus(parser)).getFirst();
				elementSection.setBorder(WordMLParser.getBrdrDisplay(parser), WordMLParser.getBrdrOffsetFrom(parser), WordMLParser.getBrdrLeft(parser), WordMLParser.getBrdrTop(parser), WordMLParser.getBrdrRight(parser), WordMLParser.getBrdrBottom(parser), WordMLParser.getBrdrHorizontal(parser), WordMLParser.getBrdrVertical(parser), WordMLParser.getBrdrBetween(parser));
			}
		}

		/// <summary>
		/// Copies page margins from the element's attributes into the current section. Each
		/// attribute is optional and is parsed as an integer in twips.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgMarControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8399)]
			internal pgMarControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8399)]
			private pgMarControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					208, 32, 97, 109, 113, 140, 109, 113, 140, 109, 
					113, 140, 109, 113, 172, 109, 113, 140, 109, 113, 
					140, 109, 113, 147
				})]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				int twips;
				// An absent attribute leaves the section's existing margin unchanged. A present
				// but non-numeric value makes parseInt throw NumberFormatException.
				if (attributes.getValue("w:top") != null)
				{
					// For example, w:top="1440" calls setMarginTop(1440).
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:top"));
					WordMLParser.getCurrentSection(parser).setMarginTop(twips);
				}
				if (attributes.getValue("w:right") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:right"));
					WordMLParser.getCurrentSection(parser).setMarginRight(twips);
				}
				if (attributes.getValue("w:bottom") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:bottom"));
					WordMLParser.getCurrentSection(parser).setMarginBottom(twips);
				}
				if (attributes.getValue("w:left") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:left"));
					WordMLParser.getCurrentSection(parser).setMarginLeft(twips);
				}
				if (attributes.getValue("w:header") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:header"));
					WordMLParser.getCurrentSection(parser).setMarginHeader(twips);
				}
				if (attributes.getValue("w:footer") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:footer"));
					WordMLParser.getCurrentSection(parser).setMarginFooter(twips);
				}
				if (attributes.getValue("w:gutter") != null)
				{
					// The gutter is written through its value holder, whereas the other margins
					// use direct setters.
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:gutter"));
					WordMLParser.getCurrentSection(parser).getGutterWidth().setValue(twips);
				}
			}
		}

		/// <summary>
		/// Sets page-number restart for the current section from the optional start attribute.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgNumTypeControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8457)]
			internal pgNumTypeControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8457)]
			private pgNumTypeControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 32, 154, 108, 99, 113, 152, 115 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// With w:start="5", restart is set to true and the start number to 5. Without the
				// attribute, restart becomes false and the stored start number is left as it was.
				string value = attributes.getValue("w:start");
				if (value != null)
				{
					WordMLParser.getCurrentSection(parser).getPageRestart().setValue(true);
					WordMLParser.getCurrentSection(parser).getPageStartNum().setValue(global::java.lang.Integer.parseInt(value));
				}
				else
				{
					WordMLParser.getCurrentSection(parser).getPageRestart().setValue(false);
				}
			}
		}

		/// <summary>
		/// Sets the current section's paper size and, when the orientation is given, its landscape
		/// flag.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgSzControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8385)]
			internal pgSzControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8385)]
			private pgSzControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					208, 32, 82, 113, 113, 113, 113, 108, 108, 125
				})]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// The width and height attributes are required here, because parseInt throws
				// NumberFormatException when getValue returns null or text that is not a number.
				int twips = global::java.lang.Integer.parseInt(attributes.getValue("w:w"));
				WordMLParser.getCurrentSection(parser).getPaperWidth().setValue(twips);
				twips = global::java.lang.Integer.parseInt(attributes.getValue("w:h"));
				WordMLParser.getCurrentSection(parser).getPaperHeight().setValue(twips);
				// A missing or empty orientation leaves the landscape flag unchanged. Any other
				// value sets the flag to whether it equals "landscape" exactly, so "portrait" sets
				// false.
				string value = attributes.getValue("w:orient");
				if (value != null && value.Length > 0)
				{
					WordMLParser.getCurrentSection(parser).getLandscape().setValue(value.Equals("landscape"));
				}
			}
		}

		/// <summary>
		/// Handles the picture element only by routing its nested elements through the picture
		/// child map.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class picControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5689)]
			internal picControl(WordMLParser.SyntheticAccess access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5689)]
			private picControl()
				: base(null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 181, 202, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.setChildControls(parser, WordMLParser.getPicMap());
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal partial class pictControl : WordMLParser.WordMLControl
		{
			/// <summary>
			/// Like the other controls, this constructor ignores its argument and chains to the
			/// private constructor, which passes null to the base.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5974)]
			internal pictControl(WordMLParser.SyntheticAccess access)
				: this()
			{
				
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5974)]
			private pictControl()
				: base(null)
			{
				
			}

			/// <summary>
			/// Opens a picture block. It pushes a new block item, attaches a fresh picture element
			/// to it and installs the picture child map. It then starts a fragment on the parser.
			/// </summary>
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					182, 232, 103, 118, 203, 189, 2, 98, 154
				})]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.BlockItem blockItem = WordMLParser.pushBlock(parser);
				global::net.obteren.document.element.ElementPict pict = new global::net.obteren.document.element.ElementPict();
				// The same picture object is stored as both the picture and the general block of
				// the item, so code reading either field sees this element.
				blockItem.pictOn = pict;
				blockItem.blockOn = pict;
				// The child map is installed before startFragment, so if startFragment fails the
				// block is already pushed and the map already switched.
				WordMLParser.setChildControls(parser, WordMLParser.getPictMap());
				try
				{
					WordMLParser.getFragment(parser).startFragment();
				}
				catch (global::java.io.IOException ex)
				{
					// An IOException from the fragment is wrapped as a parse error that records
					// the parser's stack path and current line number, matching the
					// TemplateParseException declared for this method.
					throw new global::net.obteren.format.TemplateParseException(ex, global::net.obteren.format.TemplateParseException.TYPE_PARSE_ERROR, parser.getStackPath(), WordMLParser.getLineNumber(parser));
				}
			}
		}
	}
}
