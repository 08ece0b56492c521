/*
 * Holds five Border references, left, top, right, bottom and diagonal. All are null after
 * construction, so each one is absent until it is set.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element.excel;
using net.obteren.document.element.word;

namespace net.obteren.document.atweb
{
	public class XlsBorderFields : Object
	{
		public Border left;

		public Border top;

		public Border right;

		public Border bottom;

		public Border diagonal;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XlsBorderFields()
		{
		}
	}
}
