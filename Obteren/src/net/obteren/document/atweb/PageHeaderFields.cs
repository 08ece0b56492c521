/*
 * Extends ElementFields with a ListBody body, a boxed Integer height, a Boolean first and a string
 * id, all null after construction.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class PageHeaderFields : ElementFields
	{
		public ListBody body;

		public Integer height;

		public Boolean first;

		public string id;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PageHeaderFields()
		{
		}
	}
}
