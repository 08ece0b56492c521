/*
 * Pairs a boxed Integer id with a format string; the constructor sets neither field.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class XlsNumberFormatFields : Object
	{
		public Integer id;

		public string format;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XlsNumberFormatFields()
		{
		}
	}
}
