/*
 * Holds four boxed Byte fields, anchorX, anchorY, side and type, each null until a caller assigns
 * it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class WrapPropertyFields : Object
	{
		public Byte anchorX;

		public Byte anchorY;

		public Byte side;

		public Byte type;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WrapPropertyFields()
		{
		}
	}
}
