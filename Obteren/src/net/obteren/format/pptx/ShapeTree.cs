/*
 * Models a slide's shape tree. It keeps a raw content document, the group's non-visual and visual
 * property elements, an ordered list of child shapes and a reference to its slide. Each instance
 * takes an id from Presentation.getNewSpTreeID when constructed. generatePresentationML hands back
 * the stored content as is, while generateEmptyPresentationML builds a new p:spTree holding only
 * the two group property elements.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using ikvm.@internal;
using net.obteren;
using net.obteren.env.xml;
using net.obteren.format;
using IKVM.Attributes;
using IKVM.Runtime;
using Class = java.lang.Class;
using Object = java.lang.Object;
using ObjectStreamField = java.io.ObjectStreamField;

namespace net.obteren.format.pptx
{
	/// <summary>
	/// The data representing a shape tree.
	/// </summary>
	[Serializable]
	[Implements(new string[]{"net.obteren.format.pptx.PptxObject"})]
	public class ShapeTree : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, ISerializable
	{
		// Internal rather than private, so other types in the assembly can read or replace it
		// directly without going through setContentDoc.
		internal net.obteren.env.xml.TinyDocument content;

		private int spTreeId;

		private SlideBase parent;

		private net.obteren.env.xml.TinyElement nvGrpSpPr;

		private net.obteren.env.xml.TinyElement grpSpPr;

		// Children are kept in the order addShape is called. getShapes returns this same list
		// object, so changes made by callers affect this tree.
		[IKVM.Attributes.Signature("Ljava/util/List<Lnet/obteren/format/pptx/PptxObject;>;")]
		private java.util.List shapes;

		public virtual net.obteren.env.xml.TinyElement getNvGrpSpPr()
		{
			return nvGrpSpPr;
		}

		public virtual net.obteren.env.xml.TinyElement getGrpSpPr()
		{
			return grpSpPr;
		}

		public virtual void setContentDoc(net.obteren.env.xml.TinyDocument doc)
		{
			content = doc;
		}

		public virtual net.obteren.env.xml.TinyDocument getContentDoc()
		{
			return content;
		}

		public ShapeTree(SlideBase parent)
		{
			spTreeId = Presentation.getNewSpTreeID();
			shapes = new java.util.ArrayList();
			this.parent = parent;
		}

		public virtual int getSpTreeId()
		{
			return spTreeId;
		}

		public virtual SlideBase getSldParent()
		{
			return parent;
		}

		public virtual void setNvGrpSpPr(net.obteren.env.xml.TinyElement e)
		{
			nvGrpSpPr = e;
		}

		public virtual void setGrpSpPr(net.obteren.env.xml.TinyElement e)
		{
			grpSpPr = e;
		}

		public virtual void addShape(PptxObject shape)
		{
			shapes.add(shape);
		}

		[Signature("()Ljava/util/List<Lnet/obteren/format/pptx/PptxObject;>;")]
		public virtual java.util.List getShapes()
		{
			return shapes;
		}

		protected internal virtual string getPresentationMLTag()
		{
			return "p:spTree";
		}

		// Returns the stored document itself and null if no content was set.
		public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
		{
			return content;
		}

		public virtual net.obteren.env.xml.TinyDocument generateEmptyPresentationML()
		{
			// The root is an empty p:spTree that declares the p prefix with the namespace URI from
			// pptxNamespaces. nvGrpSpPr is appended before grpSpPr, the order PresentationML
			// requires for a group's properties.
			TinyDocument tinyDocument = TinyDocument.loadFromUtf8String(new java.lang.StringBuilder().append("<p:spTree xmlns:p=\"").append((string)PptxControl.pptxNamespaces.get("p")).append("\"/>").toString());
			TinyElement rootElement = tinyDocument.getRootElement();
			rootElement.addElement(getNvGrpSpPr());
			rootElement.addElement(getGrpSpPr());
			return tinyDocument;
		}

		public override string toString()
		{
			// Content must be set first, since buildString is called on it directly.
			return content.buildString(true);
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(ShapeTree value)
		{
			java.io.Serializable result;
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected ShapeTree(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
