/*
 * Builds an XML document forward-only on an XmlWriter with UTF-8 output, indentation, and
 * duplicate namespace declarations omitted. The document is the top TinyWriteElement, its own
 * parent, and keeps a stack of open elements. addStack pushes an element, adjustStack closes
 * everything opened after a given element so writing can resume inside it, and complete closes
 * whatever remains, ends the document and flushes. Processing instructions are accepted only
 * before any element, and only one top-level element may be opened at a time.
 */
namespace net.obteren.env.xml
{
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Xml;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.morph;
	using net.obteren.util.xml;

	[Implements(new string[] { "net.obteren.util.xml.ITinyWriteDocument" })]
	public class TinyWriteDocument : TinyWriteElement, ITinyWriteDocument, ITinyWriteElement
	{
		private XmlWriter writer;
		// Open elements, outermost first; each entry matches one start tag not yet closed in the
		// writer.
		private java.util.ArrayList stack;
		private static UTF8Encoding utf8 = new UTF8Encoding(false);

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x9f, 0xb6, 0x66, 0x67, 0x67 })]
		public static ITinyWriteDocument createDocument(java.io.OutputStream os, bool isXHTML)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = utf8;
			settings.Indent = true;
			settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
			return new TinyWriteDocument(XmlWriter.Create(new DotNetOutputStream(os), settings));
		}

		internal virtual XmlWriter getDoc()
		{
			return this.writer;
		}

		// Makes twe the innermost open element by popping and closing every element above it; with
		// [root, a, b] open, adjustStack(a) writes one end tag, for b. If twe is not on the stack,
		// every element gets closed and an IllegalArgumentException follows.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 90, 0x8e, 0x7e, 100, 0x61, 0x79, 0x6b, 0x62 })]
		internal virtual void adjustStack(TinyWriteElement twe)
		{
			while (this.stack.size() > 0)
			{
				TinyWriteElement last = (TinyWriteElement) this.stack.get(this.stack.size() - 1);
				if (ReferenceEquals(last, twe))
				{
					return;
				}
				this.stack.remove(this.stack.size() - 1);
				this.writer.WriteEndElement();
			}
			string msg = "tried to use element already written";
			throw new java.lang.IllegalArgumentException(msg);
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 60, 110, 0x90, 0x6d })]
		public virtual TinyWriteDocument addProcessingInstruction(string name, string txt)
		{
			if (this.stack.size() > 0)
			{
				string msg = "processing instructions must come before elements";
				throw new java.lang.IllegalArgumentException(msg);
			}
			this.writer.WriteProcessingInstruction(name, txt);
			return this;
		}

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x67, 0x6d })]
		public virtual void addStack(TinyWriteElement twe)
		{
			this.stack.add(twe);
		}

		// The comment goes wherever the writer currently is, which is inside the innermost open
		// element if any.
		[LineNumberTable(new byte[] { 0x2f, 0x6c }), MethodImpl(MethodImplOptions.NoInlining)]
		public override TinyWriteElement addComment(string txt)
		{
			this.writer.WriteComment(txt);
			return this;
		}

		// Closes open elements innermost first so the stack and the writer stay in step, then ends
		// the document and flushes.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x4c, 0x8e, 0x79, 0xad, 0x6b, 0x6d }), Throws(new string[] { "java.io.IOException" })]
		public virtual void complete()
		{
			while (this.stack.size() > 0)
			{
				this.stack.remove(this.stack.size() - 1);
				this.writer.WriteEndElement();
			}
			this.writer.WriteEndDocument();
			this.writer.Flush();
		}

		// Both addElement overloads refuse a new top-level element while any element is open, then
		// defer to addElementNoCheck.
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x22, 110, 0x70 })]
		public override TinyWriteElement addElement(string name, string txt)
		{
			if (this.stack.size() > 0)
			{
				string msg = "Can only have one base element";
				throw new java.lang.IllegalArgumentException(msg);
			}
			return this.addElementNoCheck(name, txt);
		}

		[LineNumberTable(new byte[] { 0x13, 110, 0x70 }), MethodImpl(MethodImplOptions.NoInlining)]
		public override TinyWriteElement addElement(string name)
		{
			if (this.stack.size() > 0)
			{
				string msg = "Can only have one base element";
				throw new java.lang.IllegalArgumentException(msg);
			}
			return this.addElementNoCheck(name);
		}

		// Explicit interface members forward to the public methods, so interface callers get this
		// document back.
		ITinyWriteDocument ITinyWriteDocument.addProcessingInstruction(string name, string txt) => 
			this.addProcessingInstruction(name, txt);

		ITinyWriteElement ITinyWriteElement.addComment(string txt) => 
			this.addComment(txt);

		ITinyWriteElement ITinyWriteElement.addElement(string name) => 
			this.addElement(name);

		ITinyWriteElement ITinyWriteElement.addElement(string name, string txt) => 
			this.addElement(name, txt);

		ITinyWriteElement ITinyWriteElement.addNamespace(string prefix, string uri) => 
			this.addNamespace(prefix, uri);

		ITinyWriteElement ITinyWriteElement.addAttribute(string name, string value) => 
			this.addAttribute(name, value);

		ITinyWriteElement ITinyWriteElement.addAttribute(string name, string value, string uri) => 
			this.addAttribute(name, value, uri);

		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x9f, 0xbd, 0x88, 0x67, 0x67, 0x6b, 0x6b })]
		private TinyWriteDocument(XmlWriter writer)
		{
			// Being its own parent makes the document the root of the element chain;
			// WriteStartDocument emits the XML declaration first.
			this.parent = this;
			this.writer = writer;
			this.writer.WriteStartDocument();
			this.stack = new java.util.ArrayList();
		}
	}
}
