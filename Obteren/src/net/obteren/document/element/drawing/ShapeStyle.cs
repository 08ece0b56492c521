/*
 * Groups four optional style-matrix references (line, fill, effect and font) with an XML string.
 * Each reference is null until it is set, and the matching has-method reports whether it is
 * present. The internal copy constructor duplicates each reference through the private copy
 * helper, which keeps null as null and otherwise builds a new StyleMatrixRef, cloning its color as
 * well. As a result, setColor on a copied reference does not affect the original. Setters store
 * the given reference as it is, without copying it.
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
	public class ShapeStyle : global::java.lang.Object
	{
		[LineNumberTable(new byte[]
		{
			159,
			153,
			104,
			114,
			114,
			114,
			146,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ShapeStyle(global::net.obteren.document.element.drawing.ShapeStyle prototype)
		{
			// The copy helper reads only its argument and no fields of this object, so calling it
			// while the object is still being built depends only on the prototype.
			this.lineRef = this.copy(prototype.lineRef);
			this.fillRef = this.copy(prototype.fillRef);
			this.effectRef = this.copy(prototype.effectRef);
			this.fontRef = this.copy(prototype.fontRef);
			// Strings are immutable, so the XML text is shared, not copied.
			this.xml = prototype.xml;
		}

		public virtual string getXml()
		{
			return this.xml;
		}

		[LineNumberTable(new byte[]
		{
			33,
			99,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private global::net.obteren.document.element.drawing.StyleMatrixRef copy(global::net.obteren.document.element.drawing.StyleMatrixRef prototype)
		{
			// Null is kept as null. For example, a prototype with only fillRef set gives a copy
			// with only fillRef set, held in a new object.
			return (prototype != null) ? new global::net.obteren.document.element.drawing.StyleMatrixRef(prototype) : null;
		}

		[LineNumberTable(new byte[]
		{
			159,
			149,
			136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShapeStyle()
		{
		}

		public virtual bool hasLineRef()
		{
			return this.lineRef != null;
		}

		public virtual global::net.obteren.document.element.drawing.StyleMatrixRef getLineRef()
		{
			return this.lineRef;
		}

		public virtual void setLineRef(global::net.obteren.document.element.drawing.StyleMatrixRef @ref)
		{
			// The reference is kept as given, so the caller and this style share one
			// StyleMatrixRef until a copy is made.
			this.lineRef = @ref;
		}

		public virtual bool hasFillRef()
		{
			return this.fillRef != null;
		}

		public virtual global::net.obteren.document.element.drawing.StyleMatrixRef getFillRef()
		{
			return this.fillRef;
		}

		public virtual void setFillRef(global::net.obteren.document.element.drawing.StyleMatrixRef @ref)
		{
			this.fillRef = @ref;
		}

		public virtual bool hasEffectRef()
		{
			return this.effectRef != null;
		}

		public virtual global::net.obteren.document.element.drawing.StyleMatrixRef getEffectRef()
		{
			return this.effectRef;
		}

		public virtual void setEffectRef(global::net.obteren.document.element.drawing.StyleMatrixRef @ref)
		{
			this.effectRef = @ref;
		}

		public virtual bool hasFontRef()
		{
			return this.fontRef != null;
		}

		public virtual global::net.obteren.document.element.drawing.StyleMatrixRef getFontRef()
		{
			return this.fontRef;
		}

		public virtual void setFontRef(global::net.obteren.document.element.drawing.StyleMatrixRef @ref)
		{
			this.fontRef = @ref;
		}

		public virtual void setXml(string xml)
		{
			this.xml = xml;
		}

		private global::net.obteren.document.element.drawing.StyleMatrixRef lineRef;

		private global::net.obteren.document.element.drawing.StyleMatrixRef fillRef;

		private global::net.obteren.document.element.drawing.StyleMatrixRef effectRef;

		private global::net.obteren.document.element.drawing.StyleMatrixRef fontRef;

		private string xml;
	}
}
