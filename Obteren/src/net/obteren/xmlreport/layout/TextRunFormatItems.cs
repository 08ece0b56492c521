/*
 * Turns a list of run elements into input for a paragraph formatter, plus a map back to the
 * elements. build walks the elements once and puts a Format item into arrItems for each
 * ElementChar and a Text item for each displayable element. At the same index, elemItems records
 * which element produced the item and where its text falls in the run. clear empties both lists
 * and runs at the start of build, so each build replaces the previous result.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using net.obteren.document.element;

namespace net.obteren.xmlreport.layout
{
	internal class TextRunFormatItems : java.lang.Object
	{
		/// <summary>
		/// Formatter input in element order; index i here matches index i in elemItems.
		/// </summary>
		[Signature("Ljava/util/ArrayList<Lnet/obteren/xmlreport/ParaFormatItems$Base;>;")]
		internal java.util.ArrayList arrItems;

		[Signature("Ljava/util/ArrayList<Lnet/obteren/xmlreport/layout/TextRunFormatItems$ElementItem;>;")]
		internal java.util.ArrayList elemItems;

		/// <summary>
		/// Links one formatter item to its source element. offset is the character position in the
		/// concatenated run text, and length is the character count, which is zero for format
		/// items.
		/// </summary>
		internal class ElementItem : java.lang.Object
		{
			internal Element element;

			internal int offset;

			internal int length;

			/// <summary>
			/// Set to true only for the default format that build inserts itself.
			/// </summary>
			internal bool reWritten;

			[LineNumberTable(new byte[]
			{
				3,
				104,
				103,
				103,
				103,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ElementItem(Element element, int offset, int length)
			{
				this.element = element;
				this.offset = offset;
				this.length = length;
				this.reWritten = false;
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			179,
			136,
			107
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal TextRunFormatItems()
		{
			this.arrItems = new java.util.ArrayList();
			this.elemItems = new java.util.ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			28,
			102,
			98,
			126,
			147,
			103,
			103,
			114,
			115,
			110,
			240,
			60,
			230,
			69,
			116,
			133,
			104,
			105,
			104,
			105,
			152,
			103,
			130,
			199,
			115,
			123,
			170,
			165,
			110,
			104,
			108,
			108,
			109,
			110,
			240,
			59,
			229,
			70,
			116,
			151
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/LinkedList<Lnet/obteren/document/element/Element;>;Lnet/obteren/document/element/ElementChar;Lnet/obteren/xmlreport/layout/DocState;)V")]
		internal virtual void build(java.util.LinkedList elements, ElementChar defaultChar, DocState docState)
		{
			this.clear();
			int offset = 0;
			java.util.Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				Element element = (Element)iterator.next();
				// A format element consumes no text, so it is recorded at the current offset with
				// length 0 and offset does not advance.
				if (element.getType() == Element.TYPE_CHAR)
				{
					var elementChar = (ElementChar)element;
					this.arrItems.add(new ParaFormatItems.Format(elementChar.isBoldByCharset(), elementChar.isItalicByCharset(), elementChar.isSmallCaps(), elementChar.isAllCaps(), elementChar.getCalculatedScaleChars(), elementChar.getCalculatedSpacing(), elementChar.calcFontName(docState), elementChar.calcFontSize(docState), elementChar.calcFontFamily(docState), elementChar.getLocale()));
					this.elemItems.add(new TextRunFormatItems.ElementItem(elementChar, offset, 0));
					continue;
				}
				// Every element that is not a character format is cast to ElementDisplay, and the
				// cast fails for anything else.
				var display = (ElementDisplay)element;
				string str = display.getText();
				if (element is ElementSymbol)
				{
					int symbol = ((ElementSymbol)display).getSymbol();
					// Symbol codes 1 and 2 are measured as a soft hyphen and a non-breaking hyphen
					// instead of the element's own text.
					if (symbol == 1)
					{
						str = "\u00AD";
					}
					else if (symbol == 2)
					{
						str = "‑";
					}
				}
				this.arrItems.add(new ParaFormatItems.Text(str));
				this.elemItems.add(new TextRunFormatItems.ElementItem(display, offset, str.Length));
				// Example: [format A, "Hi", "!"] yields A at offset 0 with length 0, "Hi" at 0
				// with length 2, and "!" at 2 with length 1.
				offset += str.Length;
			}
			// When the run opens with text, a format is still placed first: the default character
			// format is inserted at index 0 of both lists, which keeps their indices aligned.
			// elements.get(0) requires a non-empty list.
			if (!(elements.get(0) is ElementChar))
			{
				this.arrItems.add(0, new ParaFormatItems.Format(defaultChar.isBoldByCharset(), defaultChar.isItalicByCharset(), defaultChar.isSmallCaps(), defaultChar.isAllCaps(), defaultChar.getCalculatedScaleChars(), defaultChar.getCalculatedSpacing(), defaultChar.calcFontName(docState), defaultChar.calcFontSize(docState), defaultChar.calcFontFamily(docState), defaultChar.getLocale()));
				this.elemItems.add(0, new TextRunFormatItems.ElementItem(defaultChar, 0, 0));
				((TextRunFormatItems.ElementItem)this.elemItems.get(0)).reWritten = true;
			}
		}

		[LineNumberTable(new byte[]
		{
			13,
			107,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void clear()
		{
			this.arrItems.clear();
			this.elemItems.clear();
		}
	}
}
