// Replacement for iText 5 (com.itextpdf.text.Document) over iTextSharp.LGPLv2.Core: the document being written,
// with its page size, margins and metadata; its listener (the PdfDocument of a writer) follows it as it opens,
// turns pages and closes.

using I = iTextSharp.text;

namespace com.itextpdf.text
{
	public class Document : java.lang.Object
	{
		/// <summary>Whether the page contents are compressed (set before the writer is made).</summary>
		public static bool compress = true;

		internal readonly I.Document doc;
		private readonly java.util.List listeners = new java.util.ArrayList();
		private AccessibleElementId id;

		// The metadata, as the XMP packet repeats it.
		internal string title;
		internal string author;
		internal string subject;
		internal string keywords;
		internal string language;

		public Document(Rectangle pageSize, float marginLeft, float marginRight, float marginTop, float marginBottom)
		{
			doc = new I.Document(pageSize.rect, marginLeft, marginRight, marginTop, marginBottom);
		}

		/// <summary>A document that only listens to another one (the PdfDocument of a writer).</summary>
		protected internal Document()
		{
		}

		public virtual void addDocListener(pdf.PdfDocument listener)
		{
			listeners.add(listener);
			listener.document = this;
		}

		private pdf.PdfDocument[] pdfListeners()
		{
			pdf.PdfDocument[] all = new pdf.PdfDocument[listeners.size()];
			for (int i = 0; i < all.Length; i++)
				all[i] = (pdf.PdfDocument)listeners.get(i);
			return all;
		}

		public virtual AccessibleElementId getId()
		{
			if (id == null)
				id = new AccessibleElementId();
			return id;
		}

		public virtual bool addTitle(string title)
		{
			this.title = title;
			return doc.AddTitle(title);
		}

		public virtual bool addAuthor(string author)
		{
			this.author = author;
			return doc.AddAuthor(author);
		}

		public virtual bool addSubject(string subject)
		{
			this.subject = subject;
			return doc.AddSubject(subject);
		}

		public virtual bool addKeywords(string keywords)
		{
			this.keywords = keywords;
			return doc.AddKeywords(keywords);
		}

		/// <summary>An entry of the document information dictionary under its own name.</summary>
		public virtual bool addHeader(string name, string content)
		{
			return doc.AddHeader(name, content);
		}

		/// <summary>The natural language of the document (the catalog's /Lang).</summary>
		public virtual void addLanguage(string language)
		{
			this.language = language;
			foreach (pdf.PdfDocument l in pdfListeners())
				l.setLanguage(language);
		}

		public virtual Rectangle getPageSize()
		{
			return new Rectangle(doc.PageSize);
		}

		public virtual bool setPageSize(Rectangle pageSize)
		{
			return doc.SetPageSize(pageSize.rect);
		}

		public virtual bool setMargins(float marginLeft, float marginRight, float marginTop, float marginBottom)
		{
			return doc.SetMargins(marginLeft, marginRight, marginTop, marginBottom);
		}

		public virtual void open()
		{
			foreach (pdf.PdfDocument l in pdfListeners())
				l.beforeOpen();
			doc.Open();
			foreach (pdf.PdfDocument l in pdfListeners())
				l.afterOpen();
		}

		/// <summary>Ends the current page, if anything was written on it.</summary>
		public virtual bool newPage()
		{
			bool done = doc.NewPage();
			foreach (pdf.PdfDocument l in pdfListeners())
				l.afterNewPage();
			return done;
		}

		public virtual void close()
		{
			foreach (pdf.PdfDocument l in pdfListeners())
				l.beforeClose();
			try
			{
				doc.Close();
			}
			catch (global::System.IO.IOException e)
			{
				throw new ExceptionConverter(new java.io.IOException(e.Message, e));
			}
		}
	}
}
