/*
 * Holds boxed Integer x and y, each null until assigned, so an unset axis differs from zero.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace net.obteren.document.atweb
{
	public class PointIntFields : Object
	{
		public Integer x;

		public Integer y;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PointIntFields()
		{
		}
	}
}
