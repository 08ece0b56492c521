/*
 * Streams an XML document through an XmlTextReader and replays it as SAX-style calls on a
 * TinyReadHandler: startDocument, startPrefixMapping, startElement, endElement, characters and
 * endDocument. A handler may call startFragment from its startElement to begin capturing the
 * current element as markup. Each open fragment sits on a stack and receives every later start
 * tag, end tag and text node through its own XmlTextWriter. completeFragment pops the newest
 * fragment and returns its markup, while closeFragment pops it and discards it. The current
 * element's namespace, qualified name and filtered attributes are kept in fields so that
 * startFragment can rebuild the start tag that has already been read.
 */
namespace net.obteren.env.xml
{
	using System;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Text;
	using System.Xml;
	using IKVM.Attributes;
	using IKVM.Runtime;
	using net.obteren.morph;

	public class TinyReadDocument : java.lang.Object
	{
		/// <summary>
		/// Shared UTF-8 encoding without a byte order mark, used by every fragment writer.
		/// </summary>
		private static UTF8Encoding utf8 = new UTF8Encoding(false);
		private TinyReadHandler hdlr;
		private XmlTextReader reader;
		private string uriOn;
		private string qNameOn;
		/// <summary>
		/// Attributes of the current element as triples of qualified name, namespace (null for the
		/// xml namespace, empty for none) and value; xsi and xmlns attributes are left out.
		/// </summary>
		private string[] attributeOn;
		/// <summary>
		/// Open fragments, oldest first; completeFragment and closeFragment remove from the end.
		/// </summary>
		private java.util.ArrayList fragmentStack;

		/// <summary>
		/// Any exception from reading or from the handler is wrapped in a TinyException, and the
		/// reader is closed only after a full pass succeeds.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x9f, 0xbb, 0x6c, 0x68, 0x86, 0xfd, 0x45, 0xe2, 0x3d, 0x81, 140 }), Throws(new string[] { "net.obteren.env.xml.TinyException", "java.io.IOException" })]
		public static void parse(java.io.InputStream @is, TinyReadHandler trh)
		{
			try
			{
				XmlTextReader reader = createXmlTextReader(new DotNetInputStream(@is));
				TinyReadDocument document = new TinyReadDocument(trh, reader);
				document.processIt();
				reader.Close();
			}
			catch (Exception ex)
			{
				throw new TinyException(ex);
			}
		}

		/// <summary>
		/// DTDs are prohibited, so a document containing a DOCTYPE fails when the reader reaches it
		/// rather than having the DTD processed.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 0xb7, 0x67, 0x67 }), MethodImpl(MethodImplOptions.NoInlining)]
		public static XmlTextReader createXmlTextReader(DotNetInputStream dnis)
		{
			XmlTextReader reader = new XmlTextReader(dnis);
			reader.DtdProcessing = DtdProcessing.Prohibit;
			return reader;
		}

		[LineNumberTable(new byte[] { 0x38, 0x68, 0x67, 0x67, 0x6b }), MethodImpl(MethodImplOptions.NoInlining)]
		private TinyReadDocument(TinyReadHandler hdlr, XmlTextReader reader)
		{
			this.hdlr = hdlr;
			this.reader = reader;
			this.fragmentStack = new java.util.ArrayList();
		}

		/// <summary>
		/// Drives the handler node by node until the reader is exhausted, then calls endDocument;
		/// node types not matched below, such as comments and processing instructions, are passed
		/// over.
		/// </summary>
		[Throws(new string[] { "net.obteren.env.xml.TinyException" }), MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 
			0x41, 0x6c, 102, 0x67, 130, 0x90, 0xbf, 0x43, 0xa4, 0x6c, 0x6d, 0x6d, 0xad, 0x63, 0x72, 0x6d, 
			0x6d, 0x7c, 0x62, 230, 0x3b, 0xe8, 0x47, 0x6f, 0x83, 0x95, 0x6d, 0x6d, 110, 0x65, 0x8e, 0x6d, 
			0x6d, 0x70, 0x65, 110, 0x67, 0x6f, 130, 0x7a, 0x7f, 3, 0xfc, 0x2d, 0xeb, 0x55, 0x67, 0x88, 
			150, 110, 0x71, 130, 0x9b, 0x87, 0x70, 150, 110, 0x68, 0xe7, 0x45, 0x84, 0x7f, 13, 
			150, 110, 0x68, 0x62, 0xc5, 0x6d, 0x8a, 0x68, 0x87, 0x91, 150, 110, 0x7a, 0x62, 0x74, 0xe2, 
			0x46, 0x6d, 0x8a, 0x68, 0x87, 0x71, 100, 0xfb, 70, 0x6d
		})]
		private void processIt()
		{
			this.hdlr.startDocument(this);
			// One character buffer is reused for all text. It starts at 2048 chars and is replaced
			// by one of exactly the needed size when a longer node arrives, so a 3000-char node
			// makes it 3000.
			int chars_len = 0x800;
			char[] chars = new char[chars_len];
			// Raised on each start tag and lowered on each end tag; whitespace is forwarded only
			// while it is positive, so whitespace before the first element is dropped.
			int inTextChildren = 0;
			while (this.reader.Read())
			{
				java.util.Iterator it;
				switch (this.reader.NodeType)
				{
					case XmlNodeType.Element:
					{
						inTextChildren++;
						string uri = this.reader.NamespaceURI;
						string localName = this.reader.LocalName;
						string qName = this.reader.Name;
						int isEmpty = this.reader.IsEmptyElement ? 1 : 0;
						// The first pass counts the attributes to keep so the triple array can be
						// sized exactly; for example, <a xmlns:p="u" p:x="1" y="2"> keeps two
						// attributes, giving six slots.
						int nAttributes = 0;
						int i = 0;
						while (i < this.reader.AttributeCount)
						{
							this.reader.MoveToAttribute(i);
							string s = this.reader.NamespaceURI;
							if (!java.lang.String.instancehelper_equals(s, "http://www.w3.org/2001/XMLSchema-instance"))
							{
								if (!java.lang.String.instancehelper_equals(s, "http://www.w3.org/2000/xmlns/"))
								{
									nAttributes++;
								}
							}
							i++;
						}
						this.attributeOn = new string[nAttributes * 3];
						i = 0;
						// The second pass applies the same filter, so it fills exactly
						// nAttributes*3 slots. Namespace declarations are reported to the handler
						// here, before startElement.
						for (int j = 0; j < this.reader.AttributeCount; j++)
						{
							this.reader.MoveToAttribute(j);
							string nameSpace = this.reader.NamespaceURI;
							if (java.lang.String.instancehelper_equals(nameSpace, "http://www.w3.org/2001/XMLSchema-instance"))
							{
								continue;
							}
							if (java.lang.String.instancehelper_equals(nameSpace, "http://www.w3.org/2000/xmlns/"))
							{
								string lname = this.reader.LocalName;
								string lval = this.reader.Value;
								// An empty declaration value produces no mapping.
								if ((lval == null) || (java.lang.String.instancehelper_length(lval) == 0))
								{
									continue;
								}
								// The default declaration xmlns="u" has the local name xmlns and
								// is reported with the empty prefix.
								if (java.lang.String.instancehelper_equals(lname, "xmlns"))
								{
									lname = "";
								}
								this.hdlr.startPrefixMapping(lname, lval);
								continue;
							}
							this.attributeOn[i++] = this.reader.Name;
							this.attributeOn[i++] = java.lang.String.instancehelper_equals(nameSpace, "http://www.w3.org/XML/1998/namespace") ? null : nameSpace;
							this.attributeOn[i++] = this.reader.GetAttribute(j);
						}
						// Saved before the handler runs so that a startFragment call from
						// startElement can rebuild this same start tag.
						this.uriOn = uri;
						this.qNameOn = qName;
						// Fragments already open receive the tag before the handler is called; a
						// fragment started inside startElement writes the tag itself, so the tag
						// is not written twice.
						it = this.fragmentStack.iterator();
						while (it.hasNext())
						{
							this.fragmentAddElement((XmlFragment) it.next(), uri, qName, this.attributeOn);
						}
						this.hdlr.startElement(uri, localName, qName, new TinyReadAttributes(this.reader));
						// An empty element yields no EndElement node, so its end is reported here,
						// to the handler and to every open fragment.
						if (isEmpty == 1)
						{
							this.hdlr.endElement(uri, localName, qName);
							it = this.fragmentStack.iterator();
							while (it.hasNext())
							{
								this.fragmentEndElement((XmlFragment) it.next());
							}
						}
						break;
					}
					case XmlNodeType.EndElement:
					{
						inTextChildren--;
						// The handler sees the end first. If it pops a fragment there, that
						// fragment misses the loop below, and WriteEndDocument in complete closes
						// the element instead.
						this.hdlr.endElement(this.reader.NamespaceURI, this.reader.LocalName, this.reader.Name);
						it = this.fragmentStack.iterator();
						while (it.hasNext())
						{
							this.fragmentEndElement((XmlFragment) it.next());
						}
						break;
					}
					case XmlNodeType.Text:
					{
						string text = this.reader.Value;
						int len = java.lang.String.instancehelper_length(text);
						if (chars_len < len)
						{
							chars_len = len;
							chars = new char[chars_len];
						}
						java.lang.String.instancehelper_getChars(text, 0, len, chars, 0);
						// Text is copied into every open fragment, where the writer escapes it,
						// and is then passed to the handler from the shared buffer.
						it = this.fragmentStack.iterator();
						while (it.hasNext())
						{
							XmlFragment trdxf = (XmlFragment) it.next();
							XmlFragment.getWriter(trdxf).WriteString(java.lang.String.newhelper(chars, 0, len));
						}
						this.hdlr.characters(chars, 0, len);
						break;
					}
					// Whitespace is never written into fragments; it can only reach the handler.
					case XmlNodeType.Whitespace:
					case XmlNodeType.SignificantWhitespace:
					{
						string text = this.reader.Value;
						int len = java.lang.String.instancehelper_length(text);
						if (chars_len < len)
						{
							chars_len = len;
							chars = new char[chars_len];
						}
						java.lang.String.instancehelper_getChars(text, 0, len, chars, 0);
						if (inTextChildren > 0)
						{
							this.hdlr.characters(chars, 0, len);
						}
						break;
					}
				}
			}
			this.hdlr.endDocument();
		}

		/// <summary>
		/// Writes a start tag and its attributes to a fragment, splitting a prefixed name at the
		/// first colon: "p:item" in namespace u becomes prefix p and local name item in u, while a
		/// name without a colon is written in uri with no prefix.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 160, 0xa1, 0x69, 100, 0x8f, 0x9d, 0x6b, 0x75, 0xb7, 0x6c, 0xff, 4, 0x3a, 0xe9, 0x48 })]
		private void fragmentAddElement(XmlFragment trdxf, string uri, string qname, string[] attrs)
		{
			int i = java.lang.String.instancehelper_indexOf(qname, 0x3a);
			if (i == -1)
			{
				XmlFragment.getWriter(trdxf).WriteStartElement(qname, uri);
			}
			else
			{
				XmlFragment.getWriter(trdxf).WriteStartElement(java.lang.String.instancehelper_substring(qname, 0, i), java.lang.String.instancehelper_substring(qname, i + 1), uri);
			}
			int j = 0;
			while (j < attrs.Length)
			{
				// A null or empty namespace means a plain attribute; otherwise it keeps its
				// prefix, as the element names do.
				if ((attrs[j + 1] == null) || (java.lang.String.instancehelper_length(attrs[j + 1]) == 0))
				{
					XmlFragment.getWriter(trdxf).WriteAttributeString(attrs[j], attrs[j + 2]);
				}
				else
				{
					// Splits the qualified name at its colon, so "p:x" becomes prefix p and local
					// name x in the attribute's namespace.
					i = java.lang.String.instancehelper_indexOf(attrs[j], 0x3a);
					XmlFragment.getWriter(trdxf).WriteAttributeString(java.lang.String.instancehelper_substring(attrs[j], 0, i), java.lang.String.instancehelper_substring(attrs[j], i + 1), attrs[j + 1], attrs[j + 2]);
				}
				j += 3;
			}
		}

		/// <summary>
		/// Closes the innermost open element in one fragment's writer.
		/// </summary>
		[LineNumberTable(new byte[] { 160, 0xb3, 0x6d }), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fragmentEndElement(XmlFragment trdxf)
		{
			XmlFragment.getWriter(trdxf).WriteEndElement();
		}

		/// <summary>
		/// Starts capturing the element the handler is being told about (called from its
		/// startElement): its start tag, then all it holds, until completeFragment or closeFragment.
		/// </summary>
		[Throws(new string[] { "java.io.IOException" })]
		public virtual void startFragment()
		{
			XmlFragment fragment = new XmlFragment();
			this.fragmentAddElement(fragment, this.uriOn, this.qNameOn, this.attributeOn);
			this.fragmentStack.add(fragment);
		}

		/// <summary>
		/// Pops the most recently started fragment and returns its markup as a string; it removes
		/// the last stack entry, so each call must match an earlier startFragment.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "java.io.IOException" }), LineNumberTable(new byte[] { 160, 0x93, 0x7e })]
		public virtual string completeFragment()
		{
			XmlFragment fragment = (XmlFragment) this.fragmentStack.@remove(this.fragmentStack.size() - 1);
			return fragment.complete();
		}

		/// <summary>
		/// Pops the newest fragment and releases its writer and stream without producing text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining), Throws(new string[] { "java.io.IOException" }), LineNumberTable(new byte[] { 160, 0x9a, 0x7e, 0x68 })]
		public virtual void closeFragment()
		{
			XmlFragment fragment = (XmlFragment) this.fragmentStack.@remove(this.fragmentStack.size() - 1);
			fragment.close();
		}

		/// <summary>
		/// Overload that takes an object, is hidden from Java callers, and casts and forwards to
		/// the typed fragmentEndElement.
		/// </summary>
		[HideFromJava]
		public void fragmentEndElement(object __obj__argument_XmlFragment) =>
			this.fragmentEndElement((XmlFragment) __obj__argument_XmlFragment);

		/// <summary>
		/// Accumulates captured markup in memory through an indented XmlTextWriter; the stream
		/// lives until complete or close is called.
		/// </summary>
		[InnerClass(null, Modifiers.Private | Modifiers.Static)]
		public class XmlFragment : java.lang.Object
		{
			private XmlTextWriter writer;
			private MemoryStream stream;

			[LineNumberTable(new byte[] { 0x19, 0x68, 0x6b, 0x76, 0x6c, 0x6d }), MethodImpl(MethodImplOptions.NoInlining)]
			internal XmlFragment()
			{
				this.stream = new MemoryStream();
				this.writer = new XmlTextWriter(this.stream, utf8);
				this.writer.Formatting = Formatting.Indented;
				// Starts with an XML declaration; WriteEndDocument in complete also closes any
				// elements still open.
				this.writer.WriteStartDocument();
			}

			/// <summary>
			/// Ends and flushes the writer, decodes the bytes as UTF-8, releases the writer, then
			/// trims any characters before the first '&lt;' and after the last '&gt;'.
			/// </summary>
			[MethodImpl(MethodImplOptions.NoInlining), LineNumberTable(new byte[] { 0x22, 0x6b, 0x6b, 0x76, 0xa6, 0x67, 0x74, 0x6b, 0x7b, 0x72 }), Throws(new string[] { "java.io.IOException" })]
			internal virtual string complete()
			{
				this.writer.WriteEndDocument();
				this.writer.Flush();
				string ret = java.lang.String.newhelper(this.stream.ToArray(), "UTF8");
				this.close();
				java.lang.StringBuffer sb = new java.lang.StringBuffer(ret);
				while ((sb.length() > 0) && (sb.charAt(0) != '<'))
				{
					sb.delete(0, 1);
				}
				while ((sb.length() > 0) && (sb.charAt(sb.length() - 1) != '>'))
				{
					sb.delete(sb.length() - 1, sb.length());
				}
				return sb.toString();
			}

			[LineNumberTable(new byte[] { 0x32, 0x6b, 0x6d }), MethodImpl(MethodImplOptions.NoInlining)]
			internal virtual void close()
			{
				this.writer.Close();
				this.stream.Dispose();
			}

			[LineNumberTable(0x45)]
			internal static XmlTextWriter getWriter(XmlFragment trdxf)
			{
				return trdxf.writer;
			}
		}
	}
}
