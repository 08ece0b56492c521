/*
 * Holds the common XML parts of a slide shape, either as a whole parsed content document or as
 * separately set elements, plus a placeholder type and index. Most getters first query the content
 * document with a namespaced XPath and fall back to the stored element when there is no content or
 * it lacks the node. Once setContentDoc has been called, its nodes therefore win over values given
 * to the setters. Subclasses supply duplicate and the PresentationML tag. Serialization goes
 * through the IKVM Serialization helper in both directions.
 */
using System;
using System.Runtime.Serialization;
using ikvm.lang;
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
	/// The data representing a Shape.
	/// </summary>
	[Serializable]
	[Implements(new string[]{"net.obteren.format.pptx.PptxObject"})]
	public abstract class ShapeBase : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, ISerializable
	{
		// Parsed XML of the whole shape; when set, the element getters search it first.
		private net.obteren.env.xml.TinyDocument content;

		// Fallback for getNdXfrm; the copy constructor does not copy it.
		private net.obteren.env.xml.TinyElement xfrm;

		private net.obteren.env.xml.TinyElement ndSpPr;

		private net.obteren.env.xml.TinyElement nvSpPr;

		private net.obteren.env.xml.TinyElement ndStyle;

		private net.obteren.env.xml.TinyElement ndBlipFill;

		// Placeholder index and type; if either is non-null, the shape counts as a placeholder.
		private string phIdx;

		private string phType;

		public abstract ShapeBase duplicate();

		protected internal abstract string getPresentationMLTag();

		// Unlike the other getters, this searches all descendants (.//p:blipFill). Once content is
		// set it returns that result even when nothing is found, without falling back to the
		// stored field.
		public virtual net.obteren.env.xml.TinyElement getNdBlipFill()
		{
			if (content != null)
			{
				TinyElement rootElement = content.getRootElement();
				return (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, ".//p:blipFill");
			}
			return ndBlipFill;
		}

		protected internal virtual net.obteren.env.xml.TinyDocument getContentDoc()
		{
			return content;
		}

		public ShapeBase()
		{
		}

		// Copies the stored spPr, nvSpPr, style and blipFill elements through
		// TinyElement.duplicate and copies the placeholder strings. The content document and xfrm
		// are not copied, so the new shape starts with both null.
		public ShapeBase(ShapeBase shp) : this()
		{
			net.obteren.env.xml.TinyElement e;
			if (shp.ndSpPr == null)
			{
				e = null;
			}
			else
			{
				TinyElement tinyElement = shp.ndSpPr;
				e = tinyElement.duplicate();
			}
			this.ndSpPr = e;
			net.obteren.env.xml.TinyElement e2;
			if (shp.nvSpPr == null)
			{
				e2 = null;
			}
			else
			{
				TinyElement tinyElement = shp.nvSpPr;
				e2 = tinyElement.duplicate();
			}
			this.nvSpPr = e2;
			net.obteren.env.xml.TinyElement e3;
			if (shp.ndStyle == null)
			{
				e3 = null;
			}
			else
			{
				TinyElement tinyElement = shp.ndStyle;
				e3 = tinyElement.duplicate();
			}
			this.ndStyle = e3;
			net.obteren.env.xml.TinyElement e4;
			if (shp.ndBlipFill == null)
			{
				e4 = null;
			}
			else
			{
				TinyElement tinyElement = shp.ndBlipFill;
				e4 = tinyElement.duplicate();
			}
			this.ndBlipFill = e4;
			this.phIdx = shp.phIdx;
			this.phType = shp.phType;
		}

		public virtual void setContentDoc(net.obteren.env.xml.TinyDocument doc)
		{
			content = doc;
		}

		public virtual void setXfrm(net.obteren.env.xml.TinyElement xfrm)
		{
			this.xfrm = xfrm;
		}

		// Looks only at a direct spPr child of the content root: for content
		// <p:sp><p:spPr><a:xfrm/></p:spPr></p:sp> it returns that a:xfrm; otherwise the element
		// given to setXfrm.
		public virtual net.obteren.env.xml.TinyElement getNdXfrm()
		{
			if (content != null)
			{
				TinyElement rootElement = content.getRootElement();
				net.obteren.env.xml.TinyElement tinyElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:spPr/a:xfrm");
				if (tinyElement != null)
				{
					return tinyElement;
				}
			}
			return xfrm;
		}

		public virtual net.obteren.env.xml.TinyElement getNdSpPr()
		{
			if (content != null)
			{
				TinyElement rootElement = content.getRootElement();
				net.obteren.env.xml.TinyElement tinyElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:spPr");
				if (tinyElement != null)
				{
					return tinyElement;
				}
			}
			return ndSpPr;
		}

		public virtual void setNdSpPr(net.obteren.env.xml.TinyElement ndSpPr)
		{
			this.ndSpPr = ndSpPr;
		}

		public virtual net.obteren.env.xml.TinyElement getNdNvSpPr()
		{
			if (content != null)
			{
				TinyElement rootElement = content.getRootElement();
				net.obteren.env.xml.TinyElement tinyElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:nvSpPr");
				if (tinyElement != null)
				{
					return tinyElement;
				}
			}
			return nvSpPr;
		}

		// There is no stored fallback here: without content, or without a direct p:nvCxnSpPr
		// child, the result is null.
		public virtual net.obteren.env.xml.TinyElement getNdNvCxnSpPr()
		{
			if (content != null)
			{
				TinyElement rootElement = content.getRootElement();
				net.obteren.env.xml.TinyElement tinyElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:nvCxnSpPr");
				if (tinyElement != null)
				{
					return tinyElement;
				}
			}
			return null;
		}

		public virtual void setNdNvSpPr(net.obteren.env.xml.TinyElement ndNvSpPr)
		{
			nvSpPr = ndNvSpPr;
		}

		// Checks only the stored field, so a style that exists only in the content document
		// reports false here even though getNdStyle would return it.
		public virtual bool isStyleSet()
		{
			return ndStyle != null;
		}

		public virtual net.obteren.env.xml.TinyElement getNdStyle()
		{
			if (content != null)
			{
				TinyElement rootElement = content.getRootElement();
				// Falls back to the stored style when the content has no style child of its own.
				net.obteren.env.xml.TinyElement tinyElement = (TinyElement)rootElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:style");
				if (tinyElement != null)
				{
					return tinyElement;
				}
			}
			return ndStyle;
		}

		public virtual void setNdStyle(net.obteren.env.xml.TinyElement toSet)
		{
			ndStyle = toSet;
		}

		// Goes through getNdBlipFill, so it reflects the content document when one is set.
		public virtual bool isBlipFillSet()
		{
			return getNdBlipFill() != null;
		}

		public virtual void setNdBlipFill(net.obteren.env.xml.TinyElement ndBlipFill)
		{
			this.ndBlipFill = ndBlipFill;
		}

		public virtual bool isPlaceholder()
		{
			return phIdx != null || phType != null;
		}

		public virtual void setPHTypeIdx(string type, string idx)
		{
			phIdx = idx;
			phType = type;
		}

		public virtual string getPHidx()
		{
			return phIdx;
		}

		public virtual string getPHtype()
		{
			return phType;
		}

		// Builds the output from the content document via TinyDocument.load; the separately stored
		// elements are not used here.
		public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
		{
			return TinyDocument.load(getContentDoc());
		}

		[HideFromJava]
		public static implicit operator java.io.Serializable(ShapeBase value)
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

		// The explicit interface method routes to the protected virtual overload so subclasses can
		// override serialization.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		// Deserialization constructor; Serialization.readObject restores the field values instead
		// of the normal constructors.
		[HideFromJava]
		protected ShapeBase(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
