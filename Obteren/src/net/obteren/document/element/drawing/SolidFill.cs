/*
 * Holds one optional DrawingColorProperty and implements Colorable. The copy constructor shares
 * the source's color object instead of duplicating it. Any change made inside that color object is
 * therefore seen by both fills, while setColor on either fill replaces only its own reference.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.chart;
using java.lang;
using ikvm.@internal;

#pragma warning disable 109

namespace net.obteren.document.element.drawing
{
	public class SolidFill : global::java.lang.Object, global::net.obteren.document.element.drawing.Colorable
	{
		[LineNumberTable(new byte[]
		{
			159,
			153,
			104,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SolidFill(global::net.obteren.document.element.drawing.SolidFill src)
		{
			// The color is a shared reference, not a clone.
			this.color = src.color;
		}

		[LineNumberTable(new byte[]
		{
			159,
			150,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SolidFill()
		{
		}

		public virtual bool hasColor()
		{
			// Null until setColor is called, or until a copy is made from a source that has a
			// color.
			return this.color != null;
		}

		public virtual global::net.obteren.chart.DrawingColorProperty getColor()
		{
			return this.color;
		}

		public virtual void setColor(global::net.obteren.chart.DrawingColorProperty color)
		{
			this.color = color;
		}

		private global::net.obteren.chart.DrawingColorProperty color;
	}
}
