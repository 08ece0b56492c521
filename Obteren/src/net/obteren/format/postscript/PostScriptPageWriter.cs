/*
 * Renders report pages to PostScript through a subclass of XML Graphics' PSDocumentGraphics2D. The
 * constructor sizes the first page from the header section's paper size, scales drawing by 0.05
 * and turns on quality rendering hints. writeExistingPageStartNewPage moves to the next page and
 * resizes it from the builder's current section. writeCommand injects raw lines into the stream,
 * and closeDocument finishes the document. The nested graphics class exists so the page size can
 * be changed between pages.
 */
using System;

namespace net.obteren.format.postscript
{
	public partial class PostScriptPageWriter : net.obteren.format.graphics2D.Graphics2DPageWriter
	{
		private net.obteren.xmlreport.ProcessPostScript process;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 159, 185, 138, 135, 113, 124, 156, 107, 107, 167, 
			103, 109, 173, 117, 117, 117, 117, 119 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public PostScriptPageWriter(net.obteren.document.Document wrDoc, java.io.OutputStream @out, net.obteren.xmlreport.ProcessPostScript process)
			: base(wrDoc, process)
		{
			this.process = process;
			sectCreatedGraphics = wrDoc.getHeader().getSection();
			// The converted paper size is truncated to int, so any fractional points are dropped
			// from the page size.
			int width = (int)net.obteren.util.Convert.twipsToPts(sectCreatedGraphics.getPaperWidth().getValue());
			int height = (int)net.obteren.util.Convert.twipsToPts(sectCreatedGraphics.getPaperHeight().getValue());
			// textAsShapes is false, so text stays PostScript text instead of being drawn as
			// outlines.
			MyPSDocumentGraphics2D psGraphics = new MyPSDocumentGraphics2D(this, false, @out, width, height);
			// The graphics object needs a GraphicContext before the transform and rendering hints
			// below can be applied to it.
			psGraphics.setGraphicContext(new org.apache.xmlgraphics.java2d.GraphicContext());
			graphics = psGraphics;
			// 0.05 is 1/20, so drawing units are twentieths of a point; for example, a position of
			// 1440 units lands at 72 points.
			float scale = 0.05f;
			java.awt.geom.AffineTransform transform = java.awt.geom.AffineTransform.getScaleInstance(scale, scale);
			graphics.transform(transform);
			graphics.setRenderingHint(java.awt.RenderingHints.KEY_TEXT_ANTIALIASING, java.awt.RenderingHints.VALUE_TEXT_ANTIALIAS_ON);
			graphics.setRenderingHint(java.awt.RenderingHints.KEY_FRACTIONALMETRICS, java.awt.RenderingHints.VALUE_FRACTIONALMETRICS_ON);
			graphics.setRenderingHint(java.awt.RenderingHints.KEY_INTERPOLATION, java.awt.RenderingHints.VALUE_INTERPOLATION_BICUBIC);
			graphics.setRenderingHint(java.awt.RenderingHints.KEY_ANTIALIASING, java.awt.RenderingHints.VALUE_ANTIALIAS_ON);
			graphics.setRenderingHint(java.awt.RenderingHints.KEY_RENDERING, java.awt.RenderingHints.VALUE_RENDER_QUALITY);
		}

		/// <summary>
		/// Writes the string unchanged, followed by a line end, straight into the PostScript stream
		/// at the current position, bypassing Graphics2D drawing. graphics must still be the
		/// PSDocumentGraphics2D set in the constructor.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 45, 120 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public virtual void writeCommand(string command)
		{
			((org.apache.xmlgraphics.java2d.ps.PSDocumentGraphics2D)graphics).getPSGenerator().writeln(command);
		}

		/// <summary>
		/// Ends the PostScript document through the graphics object's finish().
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 20, 114 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void closeDocument()
		{
			((org.apache.xmlgraphics.java2d.ps.PSDocumentGraphics2D)graphics).finish();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 27, 108, 134, 108, 108, 124, 188, 106 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void writeExistingPageStartNewPage()
		{
			// The current page is closed first. The new size is set before anything is drawn on
			// the page that follows.
			MyPSDocumentGraphics2D psGraphics = (MyPSDocumentGraphics2D)graphics;
			psGraphics.nextPage();
			// parentBuilder must be a PostScriptOutputBuilder, otherwise this cast throws; its
			// current page section supplies the next paper size.
			PostScriptOutputBuilder builder = (PostScriptOutputBuilder)parentBuilder;
			sectCreatedGraphics = builder.getPageSection();
			int width = (int)net.obteren.util.Convert.twipsToPts(sectCreatedGraphics.getPaperWidth().getValue());
			int height = (int)net.obteren.util.Convert.twipsToPts(sectCreatedGraphics.getPaperHeight().getValue());
			psGraphics.setDimension(width, height);
		}

		/// <summary>
		/// PDF/UA does not apply to PostScript output, so this is false in every case.
		/// </summary>
		public override bool isPdfUA()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[] { 75, 107, 144 })]
		[IKVM.Attributes.Throws(new string[] { "java.io.IOException" })]
		public override void writeDataAttatchment(net.obteren.xmlreport.ProcessReport proc)
		{
			// When flag value 16 is set in the data mode, the call fails with
			// UnsupportedOperationException; otherwise nothing is written. For example, mode 17
			// throws and mode 1 returns.
			int dataMode = proc.getDataMode();
			if ((dataMode & 16) != 0)
			{
				string error = "PostScript does not support data attachments.";
				throw new java.lang.UnsupportedOperationException(error);
			}
		}

		[IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Private)]
		internal partial class MyPSDocumentGraphics2D : org.apache.xmlgraphics.java2d.ps.PSDocumentGraphics2D
		{
			/// <summary>
			/// The page writer that created this graphics object.
			/// </summary>
			[IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Final)]
			internal PostScriptPageWriter outerWriter;

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[System.Runtime.CompilerServices.SpecialName]
			public static void __clinit()
			{
			}

			/// <summary>
			/// Builds from another PSDocumentGraphics2D through the base copy constructor and
			/// attaches the owning writer.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[IKVM.Attributes.LineNumberTable(new byte[] { 49, 103, 103 })]
			public MyPSDocumentGraphics2D(PostScriptPageWriter writer, org.apache.xmlgraphics.java2d.ps.PSDocumentGraphics2D source)
				: base(source)
			{
				outerWriter = writer;
				GC.KeepAlive(this);
			}

			/// <summary>A PostScript document written to the stream, its first page width x height points.</summary>
			public MyPSDocumentGraphics2D(PostScriptPageWriter writer, bool textAsShapes, java.io.OutputStream @out, int width, int height)
				: base(textAsShapes, @out, width, height)
			{
				outerWriter = writer;
			}

			/// <summary>
			/// Assigns the inherited width and height fields directly. The page writer calls this
			/// right after nextPage so the new values are in place for the page just started.
			/// </summary>
			public virtual void setDimension(int width, int height)
			{
				this.width = width;
				this.height = height;
			}

			[IKVM.Attributes.HideFromJava]
			static MyPSDocumentGraphics2D()
			{
				org.apache.xmlgraphics.java2d.ps.PSDocumentGraphics2D.__clinit();
			}
		}
	}
}
