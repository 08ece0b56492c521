/*
 * Holds an embedded PDF's source: an InputStream, an iText PdfReader, a boxed page count, a raw
 * bookmark list, a BaseTag and two Booleans. The class only stores these references; it never
 * opens, reads or closes the stream or the reader.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class ElementPdfFields : ElementFields
	{
		public java.io.InputStream data;
		public com.itextpdf.text.pdf.PdfReader reader;
		public java.lang.Integer numPages;
		public java.util.List bookmarks;
		public net.obteren.tags.BaseTag tag;
		public java.lang.Boolean inPrevPara;
		public java.lang.Boolean inNextPara;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPdfFields()
		{
		}
	}
}
