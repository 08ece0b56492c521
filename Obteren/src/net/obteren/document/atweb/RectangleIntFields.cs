/*
 * Holds boxed Integer x, y, width and height; each is null after construction, so an unset value
 * differs from zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class RectangleIntFields : Object
	{
		public Integer x;

		public Integer y;

		public Integer width;

		public Integer height;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RectangleIntFields()
		{
		}
	}
}
