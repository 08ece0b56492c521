/*
 * Wraps an imported PDF stream as a document element that breaks paragraphs through
 * IElementParaBreak. The stream constructor parses the stream once with iText's PdfReader, caches
 * the page count and bookmark outline, and turns any Java exception into an
 * InvalidImportException. Copies share the same stream and reader objects, so close on any copy
 * releases them for all of them. The two paragraph flags are plain state that callers set and
 * read.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using net.obteren.document.atweb;

namespace net.obteren.document.element
{
	[Serializable]
	[Implements(new[] { "net.obteren.document.element.IElementParaBreak" })]
	public partial class ElementPdf : net.obteren.document.element.Element, IElementParaBreak
	{
		internal global::java.util.List bookmarks;
		internal global::java.io.InputStream data;
		internal bool inNextPara;
		internal bool inPrevPara;
		internal int numPages;
		internal global::com.itextpdf.text.pdf.PdfReader reader;
		internal global::net.obteren.tags.BaseTag tag;

		[Throws(new[] { "java.io.IOException", "net.obteren.env.InvalidImportException" })]
		[LineNumberTable(new byte[] { 159, 176, 104, 103, 135, 118, 107, 113, 191, 9, 2, 97, 146 })]
		public ElementPdf(net.obteren.tags.BaseTag tag, global::java.io.InputStream @is)
		{
			this.tag = tag;
			data = @is;
			try
			{
				global::com.itextpdf.text.pdf.PdfReader.__clinit();
				reader = new global::com.itextpdf.text.pdf.PdfReader(data);
				// Replaces named destinations with explicit ones before the page count and
				// bookmarks are read.
				reader.consolidateNamedDestinations();
				numPages = reader.getNumberOfPages();
				// getBookmark gives null when the PDF has no outline, so getBookmarks can return
				// null.
				bookmarks = global::com.itextpdf.text.pdf.SimpleBookmark.getBookmark(reader);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = ByteCodeHelper.MapException<global::java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
				// Throwables that do not map to java.lang.Exception, such as Java errors, are
				// rethrown unchanged.
				if (exception == null)
				{
					throw;
				}

				string message = global::java.lang.Throwable.instancehelper_getMessage(exception);
				// Any other failure while parsing, including an IOException from the stream,
				// reaches the caller as an InvalidImportException with the PDF_IMPORT code and the
				// original message.
				throw new net.obteren.env.InvalidImportException(net.obteren.env.InvalidImportException.PDF_IMPORT, message);
			}
		}

		[LineNumberTable(new byte[] { 3, 105, 108, 108, 108, 108, 108 })]
		public ElementPdf(net.obteren.document.element.ElementPdf src)
			: base(src)
		{
			// Shares the stream, reader and bookmark list instead of copying them; inPrevPara and
			// inNextPara are not taken over and start false.
			data = src.data;
			reader = src.reader;
			numPages = src.numPages;
			bookmarks = src.bookmarks;
			tag = src.tag;
		}

		[LineNumberTable(128)]
		public virtual net.obteren.document.element.ElementPdf duplicate(int copyProps, int copyBody)
		{
			// copyProps and copyBody are ignored; every duplicate shares this element's reader and
			// stream.
			return new net.obteren.document.element.ElementPdf(this);
		}

		public virtual net.obteren.tags.BaseTag getTag()
		{
			return tag;
		}

		public virtual global::com.itextpdf.text.pdf.PdfReader getReader()
		{
			return reader;
		}

		public virtual int getNumPages()
		{
			return numPages;
		}

		public virtual global::java.util.List getBookmarks()
		{
			return bookmarks;
		}

		public virtual bool isInPrevPara()
		{
			return inPrevPara;
		}

		public virtual void setInPrevPara(bool inPrevPara)
		{
			this.inPrevPara = inPrevPara;
		}

		public virtual bool isInNextPara()
		{
			return inNextPara;
		}

		public virtual void setInNextPara(bool inNextPara)
		{
			this.inNextPara = inNextPara;
		}

		[Throws(new[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 65, 107, 109 })]
		public virtual void close()
		{
			// Closes the reader before its source stream; both objects are shared with any copies,
			// so they are closed for those copies too.
			reader.close();
			data.close();
		}

		public override int getType()
		{
			return TYPE_PDF;
		}

		[LineNumberTable(19)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Synthetic | Modifiers.Bridge | Modifiers.Public)]
		public override net.obteren.document.element.Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementPdf(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 87, 105, 116, 116, 121, 116, 116, 121, 121 })]
		public ElementPdf(ElementPdfFields fields) : base(fields) {
			// Each field is taken only when it is supplied; numPages and the two flags come boxed,
			// so null means absent and leaves 0 or false.
			if (fields.data != null) {
				data = fields.data;
			}
			if (fields.reader != null) {
				reader = fields.reader;
			}
			if (fields.numPages != null) {
				numPages = fields.numPages.intValue();
			}
			if (fields.bookmarks != null) {
				bookmarks = fields.bookmarks;
			}
			if (fields.tag != null) {
				tag = fields.tag;
			}
			if (fields.inPrevPara != null) {
				inPrevPara = fields.inPrevPara.booleanValue();
			}
			if (fields.inNextPara != null) {
				inNextPara = fields.inNextPara.booleanValue();
			}
		}
	}
}
