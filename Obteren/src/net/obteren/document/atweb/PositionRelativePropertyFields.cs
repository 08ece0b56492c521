/*
 * An abstract base holding a single boxed Byte value; HorzPositionRelativePropertyFields and
 * VertPositionRelativePropertyFields extend it without adding fields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public abstract class PositionRelativePropertyFields : Object
	{
		public Byte value;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PositionRelativePropertyFields()
		{
		}
	}
}
