/*
 * Stores three boxed Byte fields, r, g and b, each null until a caller assigns it.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class RgbColorFields : Object
	{
		public Byte r;

		public Byte g;

		public Byte b;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RgbColorFields()
		{
		}
	}
}
