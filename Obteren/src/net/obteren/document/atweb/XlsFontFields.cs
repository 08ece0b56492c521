/*
 * Holds a FontAttributes reference, a boxed Integer size, a ColorProperty color, the Boolean flags
 * bold, italic, strike and underline, and a scheme string. Each field is null until a caller sets
 * it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.excel;
using net.obteren.document.element.word;

namespace net.obteren.document.atweb
{
	public class XlsFontFields : Object
	{
		public FontAttributes font;

		public Integer size;

		public ColorProperty color;

		public Boolean bold;

		public Boolean italic;

		public Boolean strike;

		public Boolean underline;

		public string scheme;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XlsFontFields()
		{
		}
	}
}
