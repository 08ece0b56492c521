/*
 * Holds the state common to slides, layouts and masters: the part's XML as a TinyDocument, a
 * ShapeTree created for this object, its relationships, its sanitized filename and an optional
 * background picture index. Parser controls fill these in through the setters while a part is
 * read. setSlideContent must run before ToString, selectCSld, selectBg or getNdClrMapOver, since
 * they dereference the content without a check. generatePresentationML calls TinyDocument.load on
 * the stored content and adds the common namespaces to the root of the document it gets back.
 * Serialization goes through the Serialization helper in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using net.obteren.env.xml;

namespace net.obteren.format.pptx
{
	[Implements(new String[] {"net.obteren.format.pptx.PptxObject"})]
	[Serializable]
	public abstract class SlideBase : object, PptxObject, IPresentationMLGenerator, Serializable.__Interface, ISerializable
	{
		// Null until setSlideContent is called; the select methods and ToString dereference it
		// directly.
		private TinyDocument slideContent;

		protected internal ShapeTree myShapeTree;

		private RelationshipsPart relationshipsPart;

		// Boxed so that null can mean no index was set; the constructor sets null and setBgPicInd
		// boxes the int.
		private java.lang.Integer bgPicInd;

		private String filename;

		public virtual ShapeTree getRootShapeTree()
		{
			return myShapeTree;
		}

		public virtual RelationshipsPart getRelationshipsPart()
		{
			return relationshipsPart;
		}

		[LineNumberTable(new byte[] { 34, 108 })]
		public virtual void setBgPicInd(int ind)
		{
			bgPicInd = java.lang.Integer.valueOf(ind);
		}

		[LineNumberTable(new byte[] { 50, 108, 135, 134 })]
		public virtual TinyDocument generatePresentationML()
		{
			TinyDocument tinyDocument = TinyDocument.load(slideContent);
			TinyElement rootElement = tinyDocument.getRootElement();
			PptxOutputBuilder.addCommonNamespaces(rootElement);
			return tinyDocument;
		}

		public virtual String getFilename()
		{
			return filename;
		}

		[LineNumberTable(96)]
		public override String ToString()
		{
			return slideContent.asXML();
		}

		public virtual TinyDocument getSlideContent()
		{
			return slideContent;
		}

		[LineNumberTable(new byte[] { 159, 179, 103, 101 })]
		public virtual TinyElement selectBg()
		{
			// Returns null when the part has no p:cSld child, otherwise the p:bg directly under
			// it, which may also be null; SlideControl uses a non-null result on a layout to
			// prefer the layout's background over the master's.
			TinyElement tinyElement = selectCSld();
			if (tinyElement == null)
			{
				return null;
			}
			return (TinyElement)tinyElement.selectSingleNode(PptxControl.pptxNamespaces, "./p:bg");
		}

		[LineNumberTable(33)]
		public virtual TinyElement selectCSld()
		{
			// Only direct children of the root element are searched, so a p:cSld nested deeper is
			// not found.
			return (TinyElement)slideContent.getRootElement().selectSingleNode(PptxControl.pptxNamespaces, "./p:cSld");
		}

		public virtual void setSlideContent(TinyDocument content)
		{
			slideContent = content;
		}

		[LineNumberTable(new byte[] { 2, 232, 59, 231, 70, 108 })]
		protected internal SlideBase()
		{
			bgPicInd = null;
			// Built here so getRootShapeTree is non-null for objects made this way; the
			// deserialization constructor calls Serialization.readObject instead and does not
			// create one.
			myShapeTree = new ShapeTree(this);
		}

		public virtual java.lang.Integer getBgPicInd()
		{
			return bgPicInd;
		}

		// The query is relative to the document's root element, as in selectCSld.
		[LineNumberTable(57)]
		public virtual TinyElement getNdClrMapOver()
		{
			return (TinyElement)slideContent.getRootElement().selectSingleNode(PptxControl.pptxNamespaces, "./p:clrMapOvr");
		}

		public virtual void setRelationshipsPart(RelationshipsPart rels)
		{
			relationshipsPart = rels;
		}

		public virtual void setFilename(String toSet)
		{
			filename = toSet;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The explicit ISerializable method below forwards here, so subclasses can override
			// this protected method.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected SlideBase(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
