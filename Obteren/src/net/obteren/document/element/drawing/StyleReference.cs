/*
 * Sealed holder of a string index and an optional DrawingColorProperty, implementing Colorable.
 * Its internal copy constructor shares the prototype's color object instead of cloning it, which
 * StyleMatrixRef does by reflection. A copy and its prototype therefore point to the same color
 * until one of them calls setColor.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.chart;
using java.lang;
using ikvm.@internal;

namespace net.obteren.document.element.drawing
{
	public sealed class StyleReference : global::java.lang.Object, global::net.obteren.document.element.drawing.Colorable
	{
		[LineNumberTable(new byte[]
		{
			159,
			149,
			104,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StyleReference(string index)
		{
			this.index = index;
		}

		[LineNumberTable(new byte[]
		{
			159,
			154,
			104,
			172,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal StyleReference(global::net.obteren.document.element.drawing.StyleReference prototype)
		{
			this.index = prototype.index;
			// Shares the color reference; a later setColor on either object replaces only that
			// object's field.
			this.color = prototype.color;
		}

		public string getIndex()
		{
			return this.index;
		}

		public bool hasColor()
		{
			return this.color != null;
		}

		public global::net.obteren.chart.DrawingColorProperty getColor()
		{
			return this.color;
		}

		public void setColor(global::net.obteren.chart.DrawingColorProperty color)
		{
			this.color = color;
		}

		private global::net.obteren.chart.DrawingColorProperty color;

		private string index;
	}
}
