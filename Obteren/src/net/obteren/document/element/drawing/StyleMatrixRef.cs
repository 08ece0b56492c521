/*
 * Pairs a string index with an optional DrawingColorProperty and implements Colorable. The
 * internal copy constructor clones the color instead of sharing it. The private copy helper finds
 * the color's runtime class, looks up that class's public constructor taking one argument of the
 * same class, and calls it with the prototype. The reflection calls pass a CallerID from
 * getCallerId, which creates one on first use and then caches it in a static field. Any mapped
 * failure is rethrown as an AssertionError, so every color class copied here needs a public copy
 * constructor.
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
	public class StyleMatrixRef : global::java.lang.Object, global::net.obteren.document.element.drawing.Colorable
	{
		[LineNumberTable(new byte[]
		{
			159,
			154,
			104,
			108,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal StyleMatrixRef(global::net.obteren.document.element.drawing.StyleMatrixRef prototype)
		{
			this.index = prototype.index;
			// This creates a new color object of the prototype color's exact runtime class, so
			// later changes to that color object do not reach this copy.
			this.color = this.copy(prototype.color);
		}

		[LineNumberTable(new byte[]
		{
			159,
			188,
			134,
			159,
			52,
			97,
			172
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::net.obteren.chart.DrawingColorProperty copy(global::net.obteren.chart.DrawingColorProperty prototype)
		{
			if (prototype == null)
			{
				return null;
			}
			try
			{
				// For an RGBHexColor prototype, type is RGBHexColor and the lookup finds the
				// RGBHexColor(RGBHexColor) constructor.
				global::java.lang.Class type = global::java.lang.Object.instancehelper_getClass(prototype);
				return (global::net.obteren.chart.DrawingColorProperty)type.getConstructor(new global::java.lang.Class[]
				{
					type
				}, global::net.obteren.document.element.drawing.StyleMatrixRef.getCallerId()).newInstance(new object[]
				{
					prototype
				}, global::net.obteren.document.element.drawing.StyleMatrixRef.getCallerId());
			}
			catch (global::System.Exception ex)
			{
				// Exceptions that map to java.lang.Exception, such as NoSuchMethodException when
				// no public copy constructor exists, become AssertionError; an exception that does
				// not map is rethrown unchanged.
				global::java.lang.Exception mapped = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (mapped == null)
				{
					throw;
				}
				throw new global::java.lang.AssertionError(mapped);
			}
		}

		[LineNumberTable(new byte[]
		{
			159,
			149,
			104,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StyleMatrixRef(string index)
		{
			// The color starts as null; hasColor stays false until setColor is called.
			this.index = index;
		}

		public virtual string getIndex()
		{
			return this.index;
		}

		public virtual bool hasColor()
		{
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

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Creates the CallerID on the first call and returns the cached instance on later
			// calls.
			return global::net.obteren.document.element.drawing.StyleMatrixRef.callerId = (global::net.obteren.document.element.drawing.StyleMatrixRef.callerId ?? new global::net.obteren.document.element.drawing.StyleMatrixRef.StyleMatrixRefCallerId());
		}

		private global::net.obteren.chart.DrawingColorProperty color;

		private string index;

		[SpecialName]
		private static global::ikvm.@internal.CallerID callerId;

		private sealed class StyleMatrixRefCallerId : global::ikvm.@internal.CallerID
		{
			internal StyleMatrixRefCallerId()
			{
			}
		}
	}
}
