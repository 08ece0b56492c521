/*
 * Holds three java.util.Locale references, latin, bidi and eastAsia, each null until something
 * assigns it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class LangPropertyFields : Object
	{
		public Locale latin;

		public Locale bidi;

		public Locale eastAsia;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LangPropertyFields()
		{
		}
	}
}
