/*
 * Converts a document stream into a linearized PDF with PDFTron by staging it in temporary files.
 * buildReport writes the input to a temp file named after the report's template type, and convert
 * turns that file into a PDF and records its page count. The PDF is then copied to the caller's
 * stream, and both temp files are deleted. The page count is instance state: it is 1 until a
 * conversion runs, and then it holds the most recent conversion's result.
 */
using System;

namespace net.obteren.env
{
	public class PDFTronOutputBuilder : global::java.lang.Object, net.obteren.format.IOutputBuilderEngine
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::net.obteren.env.Logger log;
		/// <summary>
		/// Set to 1 by the constructor and overwritten by every call to convert; getPageCount reads
		/// it.
		/// </summary>
		private int pageCount;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new global::System.Type[] {
			typeof(global::java.io.IOException)})]
		[global::IKVM.Attributes.Signature("(Lnet/obteren/xmlreport/ProcessReport;)Lnet/obteren/util/TwoTuple<Ljava" +
			"/io/File;Ljava/io/File;>;")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			43, 127, 11, 112})]
		private global::net.obteren.util.TwoTuple createTempFiles(global::net.obteren.xmlreport.ProcessReport pr)
		{
			// The suffix is "." plus the template type string, so a type of "docx" gives a name
			// such as Obteren_TempIntermediate_<generated>.docx.
			global::java.io.File @in = global::java.io.File.createTempFile("Obteren_TempIntermediate_", new global::java.lang.StringBuilder().append(".").append(pr.getTemplateTypeString()).toString());
			// createTempFile creates this file empty; convert's Save later writes the PDF over it.
			global::java.io.File @out = global::java.io.File.createTempFile("Obteren_TempIntermediate_", ".pdf");
			return new global::net.obteren.util.TwoTuple(@in, @out);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new global::System.Type[] {
			typeof(global::pdftron.Common.PDFNetException)})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			34, 102, 109, 110, 108, 104})]
		private void convert(global::java.io.File source, global::java.io.File target)
		{
			pdftron.PDF.PDFDoc pdfDoc = new global::pdftron.PDF.PDFDoc();
			// Passing null for the options uses the library's default conversion settings.
			global::pdftron.PDF.Convert.OfficeToPDF(pdfDoc, source.getAbsolutePath(), null);
			// Linearized output is arranged so the first page can be shown before the whole file
			// has loaded.
			pdfDoc.Save(target.getAbsolutePath(), global::pdftron.SDF.SDFDoc.SaveOptions.e_linearized);
			// The count is read before Close, because Close releases the document.
			this.pageCount = pdfDoc.GetPageCount();
			pdfDoc.Close();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			49, 127, 23})]
		private void delete(global::java.io.File file)
		{
			// A failed delete is only logged, so this cleanup in buildReport's finally block never
			// replaces the exception that is already propagating.
			if (file != null && !file.delete())
			{
				global::net.obteren.env.PDFTronOutputBuilder.log.warn(new global::java.lang.StringBuilder().append(file.getAbsolutePath()).append(": unable to delete").toString());
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 178, 8, 167, 103})]
		public PDFTronOutputBuilder()
			: base()
		{
			// This is the value getPageCount reports until a conversion has run.
			this.pageCount = 1;
			// The PDFTron library is initialized here, before any conversion can run on this
			// instance.
			global::net.obteren.env.PDFTronInitializer.init();
		}
		
		[global::IKVM.Attributes.LineNumberTable(42)]
		public virtual bool canBuild(global::net.obteren.xmlreport.ProcessReport pr)
		{
			// Returns false for every other ProcessReport type, and also for null.
			return pr is global::net.obteren.xmlreport.ProcessPdf;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new global::System.Type[] {
			typeof(global::net.obteren.env.ObterenException)})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 189, 162, 104, 108, 172, 106, 127, 9, 255, 26, 77, 99, 113, 
			145, 255, 58, 60, 99, 113, 145, 255, 19, 60, 99, 113, 145, 255, 
			5, 45, 255, 13, 79, 99, 113, 145, 255, 0, 47, 255, 26, 77, 99, 
			113, 145, 255, 45, 60, 99, 113, 145, 255, 19, 60, 99, 113, 145, 
			255, 14, 60, 99, 113, 145, 239, 49, 168, 107, 127, 11, 255, 28, 
			70, 99, 113, 145, 255, 58, 60, 99, 113, 145, 255, 20, 60, 99, 
			113, 145, 255, 5, 52, 255, 13, 72, 99, 113, 145, 255, 0, 54, 255, 
			28, 70, 99, 113, 145, 255, 45, 60, 99, 113, 145, 255, 20, 60, 
			99, 113, 145, 255, 14, 60, 99, 113, 145, 233, 60, 102, 113, 247, 
			57, 98, 212, 99, 113, 145, 97})]
		public virtual void buildReport(global::net.obteren.xmlreport.ProcessReport pr, object obj, global::java.io.InputStream @is, global::java.io.OutputStream os)
		{
			// Stays null if createTempFiles throws, so the finally block knows there are no files
			// to delete.
			global::net.obteren.util.TwoTuple tempFiles = null;
			try
			{
				tempFiles = this.createTempFiles(pr);
				global::java.io.File @in = (global::java.io.File)tempFiles.first;
				global::java.io.File @out = (global::java.io.File)tempFiles.second;
				global::java.io.FileOutputStream fop = new global::java.io.FileOutputStream(@in);
				try
				{
					global::org.apache.commons.io.IOUtils.copy(@is, fop);
				}
				finally
				{
					// The stream is closed before convert so that every copied byte is on disk
					// when the engine reads the file.
					fop.close();
				}
				// This call also replaces pageCount with the page count of the new PDF.
				this.convert(@in, @out);
				global::java.io.FileInputStream fip = new global::java.io.FileInputStream(@out);
				try
				{
					// The caller's stream is written to but not closed; the caller keeps ownership
					// of it.
					global::org.apache.commons.io.IOUtils.copy(fip, os);
				}
				finally
				{
					fip.close();
				}
			}
			catch (global::pdftron.Common.PDFNetException ex)
			{
				// Engine and file errors are both rethrown as ObterenException so callers handle a
				// single report error type.
				throw new global::net.obteren.env.ObterenException(global::java.lang.Throwable.instancehelper_getLocalizedMessage(ex), ex);
			}
			catch (global::java.io.IOException ex)
			{
				// The original exception is kept as the cause, so its stack trace stays available.
				throw new global::net.obteren.env.ObterenException(ex.getLocalizedMessage(), ex);
			}
			finally
			{
				// Runs on both success and failure, so the temp files do not pile up after failed
				// conversions.
				if (tempFiles != null)
				{
					this.delete((global::java.io.File)tempFiles.first);
					this.delete((global::java.io.File)tempFiles.second);
				}
			}
		}
		
		/// <summary>
		/// Returns the page count from the last successful conversion, or 1 if no conversion has
		/// finished.
		/// </summary>
		public virtual int getPageCount()
		{
			return this.pageCount;
		}
		
		[global::IKVM.Attributes.LineNumberTable(32)]
		static PDFTronOutputBuilder()
		{
			// The logger is assigned once, when the type is first used.
			global::net.obteren.env.PDFTronOutputBuilder.log = global::net.obteren.env.Logger.getLogger(ikvm.@internal.ClassLiteral<PDFTronOutputBuilder>.Value);
		}
	}
}
