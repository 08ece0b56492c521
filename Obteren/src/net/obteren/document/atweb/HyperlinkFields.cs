/*
 * Groups a boxed Integer type with three strings, url, display and tooltip; all of them stay null
 * until assigned.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class HyperlinkFields : Object
	{
		public Integer type;

		public string url;

		public string display;

		public string tooltip;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HyperlinkFields()
		{
		}
	}
}
