/*
 * Wraps a PDF input stream as a document element. The stream constructor parses it with an iText
 * PdfReader and caches the page count and bookmark outline, which the getters return without
 * touching the reader again. Copies share the same stream, reader, bookmark list and tag, so close
 * on any copy closes them for all. The inPrevPara and inNextPara flags are plain state that
 * callers set and read. The fields constructor overrides each value only when it is non-null.
 */
using net.obteren.document.atweb;

namespace net.obteren.document.element {
	[System.Serializable]
	[IKVM.Attributes.Implements(new string[] { "net.windward.document.element.IElementParaBreak" })]
	public partial class ElementPdf : Element, IElementParaBreak {
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 176, 104, 103, 103, 118, 107, 113, 113 })]
		public ElementPdf(net.obteren.tags.BaseTag tag, java.io.InputStream @is) {
			this.tag = tag;
			data = @is;
			com.itextpdf.text.pdf.PdfReader.__clinit();
			reader = new com.itextpdf.text.pdf.PdfReader(data);
			// Done before the bookmarks are read, so the outline is taken after named destinations
			// have been replaced by explicit ones.
			reader.consolidateNamedDestinations();
			numPages = reader.getNumberOfPages();
			// iText returns null here when the PDF has no outline, so getBookmarks can return
			// null.
			bookmarks = com.itextpdf.text.pdf.SimpleBookmark.getBookmark(reader);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 191, 105, 108, 108, 108, 108, 108 })]
		public ElementPdf(ElementPdf src) : base((Element)src) {
			data = src.data;
			// Shared, not reopened: the copy reads through the same reader as src.
			reader = src.reader;
			numPages = src.numPages;
			bookmarks = src.bookmarks;
			tag = src.tag;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(124)]
		public virtual ElementPdf duplicate(int copyProps, int copyBody) {
			// copyProps and copyBody are ignored, so every duplicate is the same kind of copy made
			// by the copy constructor.
			return new ElementPdf(this);
		}
		
		public virtual net.obteren.tags.BaseTag getTag() {
			return tag;
		}
		
		public virtual com.itextpdf.text.pdf.PdfReader getReader() {
			return reader;
		}
		
		public virtual int getNumPages() {
			return numPages;
		}
		
		public virtual java.util.List getBookmarks() {
			return bookmarks;
		}
		
		public virtual bool isInPrevPara() {
			return inPrevPara;
		}
		
		public virtual void setInPrevPara(bool inPrevPara) {
			this.inPrevPara = inPrevPara;
		}
		
		public virtual bool isInNextPara() {
			return inNextPara;
		}
		
		public virtual void setInNextPara(bool inNextPara) {
			this.inNextPara = inNextPara;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		[IKVM.Attributes.LineNumberTable(new byte[] { 61, 107, 109 })]
		public virtual void close() {
			// Closes the reader and then the stream; because copies share both objects, any copy
			// that calls close ends their use for every copy.
			reader.close();
			data.close();
		}
		
		public override int getType() {
			return 26;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 87, 105, 116, 116, 121, 116, 116, 121, 121 })]
		public ElementPdf(ElementPdfFields fields) : base(fields) {
			// Each value is applied only when present; numPages and the two flags arrive boxed, so
			// null means unset. For example, numPages = 3 sets numPages to 3, while a null
			// numPages leaves it at 0.
			if ((object)fields.data != null) {
				data = fields.data;
			}
			if ((object)fields.reader != null) {
				reader = fields.reader;
			}
			if ((object)fields.numPages != null) {
				numPages = fields.numPages.intValue();
			}
			if ((object)fields.bookmarks != null) {
				bookmarks = fields.bookmarks;
			}
			if ((object)fields.tag != null) {
				tag = fields.tag;
			}
			if ((object)fields.inPrevPara != null) {
				inPrevPara = fields.inPrevPara.booleanValue();
			}
			if ((object)fields.inNextPara != null) {
				inNextPara = fields.inNextPara.booleanValue();
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Bridge | IKVM.Attributes.Modifiers.Synthetic)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[IKVM.Attributes.LineNumberTable(19)]
		public override Element __nc300ce21ddeb9bdf232e1829(int copyProps, int copyBody) {
			// Forwards to duplicate, so a call made through the Element-typed method still returns
			// an ElementPdf.
			return duplicate(copyProps, copyBody);
		}
		
		[IKVM.Attributes.HideFromJava]
		protected ElementPdf(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}
	}
}
