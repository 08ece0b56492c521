/*
 * Measures how wide a string would be under given character formatting, by running it through the
 * document's paragraph formatter as one unwrapped line.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.env;

namespace net.obteren.xmlreport.layout
{
	public class TextUtil : java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			171,
			107,
			98,
			99,
			101,
			173,
			172,
			142,
			103,
			136,
			121,
			141,
			103,
			117,
			117,
			10,
			198,
			110,
			168
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.io.IOException",
			"net.obteren.env.OutputLimitationException"
		})]
		public static int getTextLength(DocState docState, ElementChar charOn, string text, int fontSize, string fontName)
		{
			// Null or empty text measures 0 without touching docState.
			if (text == null || java.lang.String.instancehelper_isEmpty(text))
			{
				return 0;
			}
			// With no character format, the document header's character properties are used.
			if (charOn == null)
			{
				TRAP.trap();
				charOn = docState.getDocHeader().getCharProps();
			}
			ParaFormatter paraFormatter = docState.getFormatter().createFormatter();
			// fontName is used only to look up the font family; the name passed to the formatter
			// comes from charOn. When the header has no such font, family 4 is used.
			FontAttributes fontAttributes = docState.getDocHeader().getFont(fontName);
			new TextHandler(docState);
			string value = charOn.calcFontName(docState);
			if (docState.getProc() != null)
			{
				// When the document has a processor, it may adjust the size before measuring.
				fontSize = docState.getProc().adjustFontSize(fontSize);
			}
			int fontFamily = (fontAttributes == null) ? 4 : fontAttributes.getFamily();
			var items = new java.util.ArrayList();
			items.add(new ParaFormatItems.Format(charOn.isBoldByCharset(), charOn.isItalicByCharset(), charOn.isSmallCaps(), charOn.isAllCaps(), charOn.getCalculatedScaleChars(), charOn.getCalculatedSpacing(), value, fontSize, fontFamily, charOn.getLocale()));
			items.add(new ParaFormatItems.Text(text));
			paraFormatter.prepare(items);
			// The block is requested with int.MaxValue as the width so the text does not wrap. Its
			// advance is multiplied by 20, truncated to an int, and 11 is added; for example, an
			// advance of 3.5 gives 70 + 11 = 81.
			return IKVM.Runtime.ByteCodeHelper.d2i(paraFormatter.getBlock(int.MaxValue, false, false).getAdvance() * 20.0) + 11;
		}

		[LineNumberTable(25)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextUtil()
		{
		}
	}
}
