using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using net.obteren.util.xml;

using PptxParser = net.obteren.format.pptx.PptxParser;

using TemplateParseException = net.obteren.format.TemplateParseException;
using TinyDocument = net.obteren.env.xml.TinyDocument;
using XmlElement = net.obteren.util.xml.XmlElement;

namespace net.obteren.format.pptx
{
	/// <summary> <b>GraphicData</b> holds a ECMA-376/DrawingML graphic data (a:graphicData).
	/// </summary>
	[System.Serializable]
	[Implements(new string[] { "net.obteren.format.pptx.PptxObject" })]
	public class GraphicData : java.lang.Object, PptxObject, IPresentationMLGenerator, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary> returns the xml of the embedded document.</summary>
		/// <returns> the embedded document, or null if none was set.
		/// </returns>
		public virtual net.obteren.env.xml.TinyDocument generatePresentationML()
		{
			// Returns the stored document itself, not a copy, so changes made by the caller show
			// up in this frame's data.
			return contentDoc;
		}

		/// <summary> returns the uri attribute of the embedded document.</summary>
		/// <returns> the uri, or null if there is no embedded document.
		/// </returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 184, 106 })]
		public virtual string getUri()
		{
			// With no embedded document there is no root element to read, so null is returned
			// rather than throwing.
			if (contentDoc == null)
				return null;
			
			return contentDoc.getRootElement().getAttribute("uri");
		}
		// Stays null until setContentDoc is called; neither constructor sets it, so the copy
		// constructor never carries it over.
		private net.obteren.env.xml.TinyDocument contentDoc;
		
		// Tables in the order they were added; the parsers only ever work on the last one.
		[Signature("Ljava/util/LinkedList<Lnet/obteren/format/pptx/Table;>;")]
		private java.util.LinkedList tables;
		
		
		/// <summary> constructor creates a new GraphicData.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 175, 104, 107 })]
		public GraphicData() : base()
		{
			
			// Starts empty, so getLastTable fails until addTable has run at least once.
			tables = new java.util.LinkedList();
		}
		
		/// <summary> copy constructor for GraphicData.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 179, 104, 113 })]
		public GraphicData(GraphicData src) : base()
		{
			
			// Copies the list but not the Table objects, so the copy and the source share each
			// table.
			tables = new java.util.LinkedList(src.tables);
		}
		
		
		/// <summary> sets the xml for the embedded document.</summary>
		public virtual void  setContentDoc(net.obteren.env.xml.TinyDocument doc)
		{
			contentDoc = doc;
		}
		
		
		/// <summary> creates a new blank table and append it to the end of our table list.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 189, 113 })]
		public virtual void  addTable()
		{
			tables.add(new Table());
		}
		
        
		/// <summary> return the most recently added table. Used by the parsers to add a cell to the template.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(51)]
		public virtual Table getLastTable()
		{
			// LinkedList.getLast throws NoSuchElementException on an empty list, so call addTable
			// first.
			return (Table) tables.getLast();
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Serialization goes through the Java serialization bridge so the Java-side fields are
			// written the same way they are for Java callers.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected GraphicData(SerializationInfo info, StreamingContext context)
		{
			// Restores the fields through the same bridge that wrote them, so both ends must stay
			// in step.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
