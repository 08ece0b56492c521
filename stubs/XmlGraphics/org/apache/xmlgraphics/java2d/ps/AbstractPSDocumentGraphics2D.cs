// Replacement for Apache XML Graphics Commons (org.apache.xmlgraphics.java2d.ps.AbstractPSDocumentGraphics2D): a
// PostScript graphics that writes a whole document: the header and the prolog (the standard fonts re-encoded in
// ISO Latin-1), then its pages, each started when something is first painted on it, sized width x height points,
// with Java's user space (origin at the top left, y down); finish() ends the last page (or writes one empty page
// when nothing was drawn) and the document.

namespace org.apache.xmlgraphics.java2d.ps
{
	public abstract class AbstractPSDocumentGraphics2D : PSGraphics2D
	{
		private static readonly string[] standardFonts =
		{
			"Helvetica", "Helvetica-Bold", "Helvetica-Oblique", "Helvetica-BoldOblique",
			"Times-Roman", "Times-Bold", "Times-Italic", "Times-BoldItalic",
			"Courier", "Courier-Bold", "Courier-Oblique", "Courier-BoldOblique",
		};

		/// <summary>The size of the page being drawn (or of the next one), in points.</summary>
		protected internal int width;

		protected internal int height;

		/// <summary>The number of pages begun.</summary>
		protected internal int pagecount;

		/// <summary>True while a page is open.</summary>
		protected internal bool pagePending;

		private bool finished;

		/// <summary>The IKVM class-initialisation hook callers trigger.</summary>
		public static void __clinit()
		{
		}

		protected internal AbstractPSDocumentGraphics2D(bool textAsShapes)
			: base(textAsShapes)
		{
		}

		public AbstractPSDocumentGraphics2D(AbstractPSDocumentGraphics2D g)
			: base(g)
		{
			width = g.width;
			height = g.height;
		}

		/// <summary>Starts the document on a stream with the size of its first page.</summary>
		public virtual void setupDocument(java.io.OutputStream stream, int width, int height)
		{
			this.width = width;
			this.height = height;
			gen = new PSGenerator(stream);
			writeFileHeader();
		}

		/// <summary>The first line of the document.</summary>
		protected internal abstract string getHeaderLine();

		/// <summary>The header comments, the prolog and the setup.</summary>
		protected internal virtual void writeFileHeader()
		{
			gen.writeln(getHeaderLine());
			gen.writeln("%%Creator: Obteren");
			gen.writeln("%%LanguageLevel: 2");
			gen.writeln("%%BoundingBox: 0 0 " + width + " " + height);
			gen.writeln(isEps() ? "%%Pages: 1" : "%%Pages: (atend)");
			gen.writeln("%%EndComments");
			gen.writeln("%%BeginProlog");
			gen.writeln("/obtreencode { findfont dup length dict begin { 1 index /FID ne { def } { pop pop } ifelse } forall"
				+ " /Encoding ISOLatin1Encoding def currentdict end definefont pop } bind def");
			foreach (string font in standardFonts)
			{
				gen.writeln("/" + font + "-ISO /" + font + " obtreencode");
			}
			gen.writeln("%%EndProlog");
			gen.writeln("%%BeginSetup");
			gen.writeln("%%EndSetup");
		}

		/// <summary>True for a document of one page that is placed in another (EPS).</summary>
		protected internal virtual bool isEps()
		{
			return false;
		}

		protected internal override void preparePainting()
		{
			if (!pagePending)
			{
				startPage();
			}
		}

		/// <summary>Opens the next page: its comments, its size, and the flip to Java's user space.</summary>
		protected internal virtual void startPage()
		{
			if (gen == null)
			{
				throw new java.lang.IllegalStateException("The document is not set up (no output stream)");
			}
			pagecount++;
			pagePending = true;
			gen.writeln("%%Page: " + pagecount + " " + pagecount);
			gen.writeln("%%PageBoundingBox: 0 0 " + width + " " + height);
			gen.writeln("%%BeginPageSetup");
			if (!isEps())
			{
				gen.writeln("<< /PageSize [" + width + " " + height + "] >> setpagedevice");
			}
			gen.writeln("gsave 0 " + height + " translate 1 -1 scale");
			gen.writeln("%%EndPageSetup");
		}

		/// <summary>Ends the page being drawn.</summary>
		protected internal virtual void closePage()
		{
			if (!pagePending)
			{
				return;
			}
			gen.writeln("grestore");
			gen.writeln("showpage");
			gen.writeln("%%PageTrailer");
			pagePending = false;
		}

		/// <summary>Ends the page being drawn; the next drawing starts a new one (in the size set by then).</summary>
		public virtual void nextPage()
		{
			closePage();
		}

		/// <summary>Ends the last page and the document, and flushes the stream.</summary>
		public virtual void finish()
		{
			if (finished)
			{
				return;
			}
			if (!pagePending && pagecount == 0)
			{
				startPage();
			}
			closePage();
			gen.writeln("%%Trailer");
			gen.writeln("%%Pages: " + pagecount);
			gen.writeln("%%EOF");
			gen.flush();
			finished = true;
		}
	}
}
