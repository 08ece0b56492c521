/*
 * Immutable pair of integer coordinates x and y. It is built either from two values or by copying
 * another Point, and with no setters a copy and its source always hold the same values.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using ikvm.@internal;

#pragma warning disable 109

namespace net.obteren.document.element.drawing
{
	public class Point : global::java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			150,
			104,
			103,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		[LineNumberTable(new byte[]
		{
			159,
			156,
			104,
			108,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Point(global::net.obteren.document.element.drawing.Point src)
		{
			// Reads src directly, so a null src throws before any field is set.
			this.x = src.x;
			this.y = src.y;
		}

		public virtual int getX()
		{
			return this.x;
		}

		public virtual int getY()
		{
			return this.y;
		}

		private int x;

		private int y;
	}
}
