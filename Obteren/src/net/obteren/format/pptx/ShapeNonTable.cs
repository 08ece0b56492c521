/*
 * Adds a list index to shapes other than tables, where -1 means no list. It also looks up
 * formatting elements and attributes by building a descendant XPath over the shape's content
 * document.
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
	public abstract class ShapeNonTable : ShapeBase
	{
		private int listIndex;

		/// <summary>
		/// With useLevel true, tagName a:rPr and levelName a:lvl1pPr, the path is
		/// .//a:lvl1pPr//a:rPr. With useLevel false it is .//a:rPr and levelName is ignored.
		/// Returns the first match, or null when there is no content document.
		/// </summary>
		public virtual net.obteren.env.xml.TinyElement getFormattingElement(string tagName, string levelName, bool useLevel)
		{
			net.obteren.env.xml.TinyDocument contentDoc = getContentDoc();
			if (contentDoc == null)
			{
				return null;
			}
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(".");
			if (useLevel)
			{
				stringBuilder.append("//");
				stringBuilder.append(levelName);
			}
			stringBuilder.append("//");
			stringBuilder.append(tagName);
			return (TinyElement)contentDoc.selectSingleNode(PptxControl.pptxNamespaces, stringBuilder.toString());
		}

		/// <summary>
		/// Never returns null: when the element or the attribute is missing, the result carries the
		/// name with a null value, so callers test the value, not the object.
		/// </summary>
		public virtual net.obteren.env.xml.TinyAttribute getFormattingAttribute(string tagName, string attrName, string levelName, bool useLevel)
		{
			TinyElement formattingElement = getFormattingElement(tagName, levelName, useLevel);
			if (formattingElement != null && formattingElement.containsAttribute(attrName))
			{
				return new TinyAttribute(attrName, formattingElement.getAttribute(attrName));
			}
			return new TinyAttribute(attrName, null);
		}

		public ShapeNonTable()
		{
			listIndex = -1;
		}

		public ShapeNonTable(ShapeNonTable shp) : base(shp)
		{
			listIndex = -1;
			listIndex = shp.listIndex;
		}

		public virtual void setListIndex(int i)
		{
			listIndex = i;
		}

		public virtual int getListIndex()
		{
			return listIndex;
		}

		public virtual bool hasList()
		{
			// -1 is the no-list marker set by the default constructor; any other index, including
			// negative ones set through setListIndex, counts as having a list.
			return listIndex != -1;
		}

		[HideFromJava]
		protected ShapeNonTable(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
