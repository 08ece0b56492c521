/*
 * Immutable pair of integers cx and cy, built from two values or copied from another Size. Since
 * it has no setters, a copy always matches its source.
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
	public class Size : global::java.lang.Object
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
		public Size(int cx, int cy)
		{
			this.cx = cx;
			this.cy = cy;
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
		public Size(global::net.obteren.document.element.drawing.Size src)
		{
			// Reads src directly, so a null src throws before any field is set.
			this.cx = src.cx;
			this.cy = src.cy;
		}

		public virtual int getCx()
		{
			return this.cx;
		}

		public virtual int getCy()
		{
			return this.cy;
		}

		private int cx;

		private int cy;
	}
}
