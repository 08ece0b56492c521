using System;

namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal partial class pathControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 36, 135, 127, 2, 127, 2, 109, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// w and h are optional and are passed as null when absent. A value that is present
				// but not numeric throws NumberFormatException from Integer.valueOf.
				global::java.lang.Integer integer = !attributes.contains("w") ? null : global::java.lang.Integer.valueOf(attributes.getValue("w"));
				global::java.lang.Integer integer2 = !attributes.contains("h") ? null : global::java.lang.Integer.valueOf(attributes.getValue("h"));
				WordMLParser.bcqz(parser).startPath(integer, integer2);
				WordMLParser.bclw(parser, WordMLParser.bcts());
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 36, 143, 109 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				// Closes the path that startElement opened. Open and close must stay paired one to
				// one.
				WordMLParser.bcqz(parser).endPath();
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pathLstControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(9455)]
			internal pathLstControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(9455)]
			private pathLstControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 36, 128, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.bclw(parser, WordMLParser.bctr());
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pBdrControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(3039)]
			internal pBdrControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(3039)]
			private pBdrControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 171, 112, 107, 104, 47, 149 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.bclw(parser, WordMLParser.bcob());
				// Clears the seven border values to null before the child elements fill them, so a
				// side left out of this border group never keeps a value from an earlier border
				// group.
				WordMLParser.bcoc(parser, WordMLParser.bcod(parser, WordMLParser.bcoe(parser, WordMLParser.bcof(parser, WordMLParser.bcog(parser, WordMLParser.bcoh(parser, WordMLParser.bcoi(parser, null)))))));
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 171, 119, 104, 118, 116, 55, 135 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				// The base class runs first. The border values are read only after it returns.
				base.endElement(parser, tagName);
				// The border target is whatever sits at the front of the props stack. For a
				// paragraph border that is the props that pControl.startElement pushed, so a
				// border element outside an open paragraph finds a different head or none.
				global::net.obteren.document.IBorderProps borderProps = (global::net.obteren.document.IBorderProps)WordMLParser.ParaStatus.bcuv(WordMLParser.bcme(parser)).getFirst();
				// The seven values passed here are the same seven that startElement cleared to
				// null, so any side missing from the XML arrives as null.
				borderProps.setBorder(WordMLParser.bcoj(parser), WordMLParser.bcok(parser), WordMLParser.bcol(parser), WordMLParser.bcom(parser), WordMLParser.bcon(parser), WordMLParser.bcoo(parser), WordMLParser.bcop(parser));
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(4665)]
			internal pControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(4665)]
			private pControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 177, 203, 102, 141, 107, 127, 3 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.bcpo(parser);
				WordMLParser.ParaStatus.bcuu(WordMLParser.bcme(parser), false);
				// Push a new control and put the current paragraph's props at the front of the
				// props stack. pBdrControl writes borders into that head, and endElement pops it.
				WordMLParser.bclw(parser, WordMLParser.bcpp());
				WordMLParser.ParaStatus.bcuv(WordMLParser.bcme(parser)).addFirst(WordMLParser.ParaStatus.bcuf(WordMLParser.bcme(parser)).getProps());
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 177, 212, 114, 166, 117, 177, 127, 2, 150, 118, 219, 118, 109, 113, 134, 109, 237, 69, 134, 124, 109, 159, 4 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				if (!WordMLParser.ParaStatus.bcuf(WordMLParser.bcme(parser)).isStyleApplied())
				{
					WordMLParser.bcnx(parser);
				}
				// The collapse flag is applied only when a paragraph status exists, because that
				// status can be null here.
				if (WordMLParser.bcpq(parser) && WordMLParser.ParaStatus.bcuf(WordMLParser.bcme(parser)) != null)
				{
					WordMLParser.ParaStatus.bcuf(WordMLParser.bcme(parser)).setCollapsed(true);
				}
				// The first character of a paragraph takes the bullet run props only when the flag
				// read just before is false and the paragraph's first element is a character.
				if (!WordMLParser.ParaStatus.bcvm(WordMLParser.bcme(parser)) && WordMLParser.ParaStatus.bcuj(WordMLParser.bcme(parser)).size() >= 1 && WordMLParser.ParaStatus.bcuj(WordMLParser.bcme(parser)).getFirst() is global::net.obteren.document.element.ElementChar)
				{
					global::net.obteren.document.element.ElementChar elementChar = (global::net.obteren.document.element.ElementChar)WordMLParser.ParaStatus.bcuj(WordMLParser.bcme(parser)).getFirst();
					elementChar.assign(WordMLParser.ParaStatus.bcuf(WordMLParser.bcme(parser)).getProps().getBulletRunProps());
				}
				// Capture this from the last entry of the paragraph list before anything below
				// changes it. It is restored later only if the current status has none of its own.
				global::net.obteren.document.element.ElementChar elementChar2 = WordMLParser.ParaStatus.bcus((global::net.obteren.format.wordml.WordMLParser.ParaStatus)WordMLParser.bcpr(parser).getLast());
				// The front of the props stack is removed only on this branch, so the stack stays
				// pushed when the value checked here is non-null.
				if (WordMLParser.ParaStatus.bcut(WordMLParser.bcme(parser)) == null)
				{
					WordMLParser.ParaStatus.bcuv(WordMLParser.bcme(parser)).removeFirst();
					WordMLParser.bcmi(parser);
					if (WordMLParser.ParaStatus.bcus(WordMLParser.bcme(parser)) == null)
					{
						WordMLParser.ParaStatus.bcvi(WordMLParser.bcme(parser), elementChar2);
					}
				}
				WordMLParser.bcps(parser);
				// Unless the state value is 2 or 3, the per-paragraph fields are reset to null so
				// that the next paragraph starts clear. With 2 or 3 they carry over.
				if (WordMLParser.SdtStatus.bcvu(WordMLParser.bcpt(parser)) != 3 && WordMLParser.SdtStatus.bcvu(WordMLParser.bcpt(parser)) != 2)
				{
					WordMLParser.ParaStatus.bcum(WordMLParser.bcme(parser), null);
					WordMLParser.ParaStatus.bcun(WordMLParser.bcme(parser), WordMLParser.ParaStatus.bcuk(WordMLParser.bcme(parser), WordMLParser.ParaStatus.bcui(WordMLParser.bcme(parser), null)));
				}
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgBordersControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8436)]
			internal pgBordersControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8436)]
			private pgBordersControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 32, 133, 114, 114, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Both attributes may be null. endElement treats null and empty alike when it
				// decides whether to apply the border.
				WordMLParser.bctd(parser, attributes.getValue("w:display"));
				WordMLParser.bcte(parser, attributes.getValue("w:offsetFrom"));
				WordMLParser.bclw(parser, WordMLParser.bcob());
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.env.xml.TinyException", "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 32, 141, 122, 97, 118, 127, 1, 55, 167 })]
			internal override void endElement(WordMLParser parser, string tagName)
			{
				// When both display and offsetFrom are null or empty, the page border is dropped
				// entirely, even if the child elements set individual sides.
				if (global::net.obteren.util.StringUtils.isNullOrEmpty(WordMLParser.bctf(parser)) && global::net.obteren.util.StringUtils.isNullOrEmpty(WordMLParser.bctg(parser)))
				{
					return;
				}
				// The cast assumes that the front of the props stack is a section element while
				// page borders are read. Any other element there throws InvalidCastException.
				global::net.obteren.document.element.ElementSection elementSection = (global::net.obteren.document.element.ElementSection)WordMLParser.ParaStatus.bcuv(WordMLParser.bcme(parser)).getFirst();
				// The section border takes display and offsetFrom first, then the same seven
				// shared values that paragraph borders use.
				elementSection.setBorder(WordMLParser.bctf(parser), WordMLParser.bctg(parser), WordMLParser.bcoj(parser), WordMLParser.bcok(parser), WordMLParser.bcol(parser), WordMLParser.bcom(parser), WordMLParser.bcon(parser), WordMLParser.bcoo(parser), WordMLParser.bcop(parser));
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgMarControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8399)]
			internal pgMarControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8399)]
			private pgMarControl()
				: base((WordMLParser.dkt)null)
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
				// Each margin changes only when its attribute is present, so any margin left out
				// keeps its earlier value. Values are in twips; for example, 1440 is one inch.
				if (attributes.getValue("w:top") != null)
				{
					// parseInt throws NumberFormatException on any value that is not an integer,
					// such as "1440.5" or "".
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:top"));
					WordMLParser.bcsx(parser).setMarginTop(twips);
				}
				if (attributes.getValue("w:right") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:right"));
					WordMLParser.bcsx(parser).setMarginRight(twips);
				}
				if (attributes.getValue("w:bottom") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:bottom"));
					WordMLParser.bcsx(parser).setMarginBottom(twips);
				}
				if (attributes.getValue("w:left") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:left"));
					WordMLParser.bcsx(parser).setMarginLeft(twips);
				}
				if (attributes.getValue("w:header") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:header"));
					WordMLParser.bcsx(parser).setMarginHeader(twips);
				}
				if (attributes.getValue("w:footer") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:footer"));
					WordMLParser.bcsx(parser).setMarginFooter(twips);
				}
				if (attributes.getValue("w:gutter") != null)
				{
					twips = global::java.lang.Integer.parseInt(attributes.getValue("w:gutter"));
					// The gutter goes through its own value holder, not a setter, unlike the other
					// margins.
					WordMLParser.bcsx(parser).getGutterWidth().setValue(twips);
				}
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgNumTypeControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8457)]
			internal pgNumTypeControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8457)]
			private pgNumTypeControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 208, 32, 154, 108, 99, 113, 152, 115 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Page numbering restarts only when w:start is given. Without it, the restart flag
				// is set to false explicitly, so it never keeps a true value from before.
				string value = attributes.getValue("w:start");
				if (value != null)
				{
					WordMLParser.bcsx(parser).getPageRestart().setValue(true);
					// parseInt throws on a w:start value that is not an integer.
					WordMLParser.bcsx(parser).getPageStartNum().setValue(global::java.lang.Integer.parseInt(value));
				}
				else
				{
					WordMLParser.bcsx(parser).getPageRestart().setValue(false);
				}
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class pgSzControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(8385)]
			internal pgSzControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(8385)]
			private pgSzControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					208, 32, 82, 113, 113, 113, 113, 108, 108, 125
				})]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// Unlike the margins, w:w and w:h are required. Integer.parseInt(null) throws
				// NumberFormatException when either one is missing.
				int twips = global::java.lang.Integer.parseInt(attributes.getValue("w:w"));
				WordMLParser.bcsx(parser).getPaperWidth().setValue(twips);
				twips = global::java.lang.Integer.parseInt(attributes.getValue("w:h"));
				WordMLParser.bcsx(parser).getPaperHeight().setValue(twips);
				string value = attributes.getValue("w:orient");
				// Orientation changes only when w:orient is present and not empty. Any value other
				// than "landscape" sets portrait, and a missing attribute leaves the earlier
				// setting alone.
				if (value != null && value.Length > 0)
				{
					WordMLParser.bcsx(parser).getLandscape().setValue(value.Equals("landscape"));
				}
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal class picControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5689)]
			internal picControl(WordMLParser.dkt access)
				: this()
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5689)]
			private picControl()
				: base((WordMLParser.dkt)null)
			{

			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[] { 181, 202, 109 })]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				WordMLParser.bclw(parser, WordMLParser.bcqx());
			}
		}

		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static)]
		internal partial class pictControl : WordMLParser.WordMLControl
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::IKVM.Attributes.LineNumberTable(5974)]
			internal pictControl(WordMLParser.dkt access)
				: this()
			{
				
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(5974)]
			private pictControl()
				: base((WordMLParser.dkt)null)
			{
				
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[] { "net.obteren.format.TemplateParseException" })]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					182, 232, 103, 118, 203, 189, 2, 98, 154
				})]
			internal override void startElement(WordMLParser parser, string tagName, global::net.obteren.format.OfficeMLParserBase.OfficeMLAttributes attributes)
			{
				// One ElementPict is used as both the picture and the current block.
				WordMLParser.BlockItem blockItem = WordMLParser.bcqk(parser);
				global::net.obteren.document.element.ElementPict pict = new global::net.obteren.document.element.ElementPict();
				blockItem.pictOn = pict;
				blockItem.blockOn = pict;
				WordMLParser.bclw(parser, WordMLParser.bcrm());
				try
				{
					// startFragment may throw IOException. It is wrapped as a
					// TemplateParseException with code 2, together with the element path and
					// position, so the caller sees the same error type as for any other template
					// fault.
					WordMLParser.bclu(parser).startFragment();
				}
				catch (global::java.io.IOException ex)
				{
					throw new global::net.obteren.format.TemplateParseException(ex, 2, parser.getStackPath(), WordMLParser.bcpa(parser));
				}
			}
		}
	}
}
