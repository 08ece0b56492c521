/*
 * Describes an outline made of an optional solid fill and an optional line width, and implements
 * Fillable. The width is kept as a nullable java.lang.Integer, so hasLineWidth can tell an unset
 * width from an explicit 0, while getLineWidth reports 0 when nothing is set. The copy constructor
 * deep-copies the fill through SolidFill's copy constructor and shares the boxed width, which is
 * immutable.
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
	public class Outline : global::java.lang.Object, global::net.obteren.document.element.drawing.Fillable
	{
		[LineNumberTable(new byte[]
		{
			159,
			151,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Outline()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			154,
			104,
			104,
			145,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Outline(global::net.obteren.document.element.drawing.Outline src)
		{
			// The fill is copied only when it exists; a source with no fill gives a copy with no
			// fill.
			if (src.solidFill != null)
			{
				this.solidFill = new global::net.obteren.document.element.drawing.SolidFill(src.solidFill);
			}
			// A boxed Integer cannot change, so sharing it keeps the copy independent.
			this.lineWidth = src.lineWidth;
		}

		public virtual bool hasLineWidth()
		{
			return this.lineWidth != null;
		}

		[LineNumberTable((ushort)24)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLineWidth()
		{
			// An unset width reads as 0, not DEFAULT_WIDTH; only hasLineWidth tells the two cases
			// apart.
			return (this.lineWidth != null) ? this.lineWidth.intValue() : 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			170,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLineWidth(int w)
		{
			// After this call hasLineWidth returns true, even when w is 0.
			this.lineWidth = global::java.lang.Integer.valueOf(w);
		}

		public virtual bool hasSolidFill()
		{
			return this.solidFill != null;
		}

		public virtual global::net.obteren.document.element.drawing.SolidFill getSolidFill()
		{
			return this.solidFill;
		}

		public virtual void setSolidFill(global::net.obteren.document.element.drawing.SolidFill fill)
		{
			this.solidFill = fill;
		}

		public const int DEFAULT_WIDTH = 10;

		private global::net.obteren.document.element.drawing.SolidFill solidFill;

		private global::java.lang.Integer lineWidth;
	}
}
