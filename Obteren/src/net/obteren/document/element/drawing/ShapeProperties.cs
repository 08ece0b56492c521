/*
 * Extends GroupShapeProperties with an optional solid fill, an optional outline and its own XML
 * string, and implements Fillable. The internal copy constructor deep-copies the fill and the
 * outline through their copy constructors and shares the immutable XML string, so changing a
 * copy's fill or outline leaves the prototype untouched. The copy constructor passes nothing from
 * the prototype to the base class. getXml and setXml are overridden to use this class's private
 * xml field. Deserialization relies on the base class's serialization constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.element.drawing;
using java.io;
using ikvm.@internal;

namespace net.obteren.document.element.drawing
{
	[Serializable]
	[Implements(new string[]
	{
		"net.obteren.document.element.drawing.Fillable",
		"java.io.Serializable"
	})]
	public class ShapeProperties : GroupShapeProperties, Fillable, global::java.io.Serializable.__Interface
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			168,
			104,
			104,
			145,
			104,
			145,
			108
		})]
		internal ShapeProperties(global::net.obteren.document.element.drawing.ShapeProperties prototype)
		{
			// A missing fill stays missing; when a fill exists it is duplicated, so the two
			// objects never share one SolidFill.
			if (prototype.solidFill != null)
			{
				this.solidFill = new global::net.obteren.document.element.drawing.SolidFill(prototype.solidFill);
			}
			// The Outline copy constructor in turn deep-copies the outline's own fill and shares
			// its width.
			if (prototype.outline != null)
			{
				this.outline = new global::net.obteren.document.element.drawing.Outline(prototype.outline);
			}
			// Strings are immutable, so this reference can be shared.
			this.xml = prototype.xml;
		}

		public override string getXml()
		{
			return this.xml;
		}

		[LineNumberTable(new byte[]
		{
			159,
			165,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ShapeProperties()
		{
		}

		// Unlike the other query methods this one is internal, so only code in the same assembly
		// can call it.
		internal virtual bool hasOutline()
		{
			return this.outline != null;
		}

		public virtual global::net.obteren.document.element.drawing.Outline getOutline()
		{
			return this.outline;
		}

		public virtual void setOutline(global::net.obteren.document.element.drawing.Outline ln)
		{
			// Stores the caller's Outline without copying it, so the caller's later changes to
			// that object show up here.
			this.outline = ln;
		}

		public override void setXml(string xml)
		{
			this.xml = xml;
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

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(global::net.obteren.document.element.drawing.ShapeProperties value)
		{
			global::java.io.Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		// All field restoration is left to the base class's serialization constructor.
		[HideFromJava]
		protected ShapeProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		private global::net.obteren.document.element.drawing.SolidFill solidFill;

		private global::net.obteren.document.element.drawing.Outline outline;

		// The overridden getXml and setXml read and write this field.
		private string xml;
	}
}
