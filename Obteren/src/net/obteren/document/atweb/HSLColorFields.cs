/*
 * Holds three Double fields, hue, sat and lum, on a plain object; the empty constructor leaves
 * each of them null.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class HSLColorFields : Object
	{
		public Double hue;

		public Double sat;

		public Double lum;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public HSLColorFields()
		{
		}
	}
}
