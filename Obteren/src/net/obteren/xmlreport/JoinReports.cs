/*
 * Joins several processed PDF reports into one output stream and returns the total page count.
 * joinPdf checks its inputs, then passes each document's section and PDF in order through one
 * PdfOutputBuilder. Before a section is built, its portrait or landscape setting is flipped if
 * needed to match the first page of its PDF. main processes each template file given on the
 * command line and joins the results into the last file named.
 */
using com.itextpdf.text;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.io;
using java.lang;
using java.text;
using java.util;
using net.obteren.document.element;
using net.obteren.format;
using net.obteren.format.pdf;
using net.obteren.report.data.exception;
using net.obteren.tags;
using System;
using System.Runtime.CompilerServices;
using net.obteren.xmlreport;

namespace net.obteren.xmlreport
{
	public class JoinReports
	{
		public static int joinPdf(ProcessReport[] documents, OutputStream report)
		{
			for (int i = 0; i < documents.Length; i++)
			{
				// Both checks run over every document before anything is written, so a bad entry
				// fails with IllegalArgumentException and nothing reaches report.
				if (!(documents[i] is ProcessPdf))
				{
					string msg = new java.lang.StringBuilder().append("All documents must be of type ProcessPdf. document[").append(i).append("] is of type ").append(java.lang.Object.instancehelper_getClass(documents[i]).getName()).toString();
					throw new IllegalArgumentException(msg);
				}
				OutputStream baos = documents[i].getReport();
				if (!(baos is ByteArrayOutputStream))
				{
					string msg = new java.lang.StringBuilder().append("All output streams must be of type ByteArrayOutputStream. document[").append(i).append("] is of type ").append(java.lang.Object.instancehelper_getClass(baos).getName()).toString();
					throw new IllegalArgumentException(msg);
				}
			}
			ProcessPdf.__clinit();
			// A zero-length input serves as an empty template; this ProcessPdf is handed to the
			// PdfOutputBuilder below together with report.
			ProcessPdf repPdf = new ProcessPdf(new ByteArrayInputStream(new byte[0]), report);
			// Its own report (the empty template's blank page) goes to a buffer, so only the join below is written to report.
			repPdf.noOutput = true;
			repPdf.processSetup();
			repPdf.processComplete();
			// The loop only reorients sections after the first, so the first section is matched
			// here, before the builder is created from the first document's token; a first
			// document with an empty body is left as it is.
			if (0 < documents.Length && documents[0].docToken.getElementBody().size() > 0)
				JoinReports.marryUpPageOrientation(documents[0].docToken.getHeader().getSection(), JoinReports.makeElementPdf(documents[0]));
			PdfOutputBuilder.__clinit();
			PdfOutputBuilder pdfOutputBuilder = new PdfOutputBuilder(documents[0].docToken, report, repPdf);
			int numPages = 0;
			for (int doc = 0; doc < documents.Length; doc++)
			{
				ElementSection section = documents[doc].docToken.getHeader().getSection();
				ElementPdf pdf = JoinReports.makeElementPdf(documents[doc]);
		        ElementSection elementSection = section;
		        // The first document opens the output and gets no page breaks; every later one
		        // gets one.
		        int pageBreaks = doc == 0 ? 0 : 1;
		        elementSection.setNumPageBreaksOutput(pageBreaks);
		        if (doc > 0) {
		            // Each later document has its section built first, after its orientation is
		            // matched, and then its PDF.
		            JoinReports.marryUpPageOrientation(section, pdf);
		            (pdfOutputBuilder).preProcess(section);
		            (pdfOutputBuilder).buildSection(section);
		            (pdfOutputBuilder).postProcess(section);
		        }

		        // Only the pages of the embedded PDFs are counted.
		        numPages = numPages + pdf.getNumPages();
		        pdfOutputBuilder.preProcess(pdf);
		        pdfOutputBuilder.buildPdf(pdf);
		        pdfOutputBuilder.postProcess(pdf);
		    }

		    pdfOutputBuilder.close();
		    report.flush();
		    return numPages;
		}
		
		private static ElementPdf makeElementPdf(ProcessReport rep)
		{
		    // A body that already starts with a PDF element is reused; otherwise the rendered
		    // bytes are read back from the buffer, a cast that joinPdf's checks make hold.
		    if ((rep.docToken.getElementBody().getFirst() is ElementPdf))
		    {
		        return (ElementPdf)rep.docToken.getElementBody().getFirst();
		    }

		    ByteArrayOutputStream baos = (ByteArrayOutputStream)rep.getReport();
		    return new ElementPdf(null, new ByteArrayInputStream(baos.toByteArray()));
		}

		private static void marryUpPageOrientation(ElementSection s, ElementPdf pdf)
		{
		    if ((pdf.getReader().getNumberOfPages() <= 0)) return;
		    Rectangle rect = pdf.getReader().getPageSize(1);
		    int width = s.getPaperWidth().getValue();
		    int height = s.getPaperHeight().getValue();
		    // Returns unless the first page and the paper disagree. Example: an 842 by 595 page
		    // against paper 595 wide and 842 high swaps to width 842, height 595 and toggles
		    // landscape; a square page never swaps.
		    if (((rect.getHeight() >= rect.getWidth()) || (height < width))
		                && ((rect.getHeight() <= rect.getWidth()) || (height > width)))
		    {
		        return;
		    }

		    s.getLandscape().setValue(s.getLandscape().getValue() ? false : true);
		    s.getPaperWidth().setValue(height);
		    s.getPaperHeight().setValue(width);
		}

		[LineNumberTable(31)]
		public JoinReports()
		{
		}
		
		[LineNumberTable(new byte[]
					{
						79, 116, 113, 161, 133, 102, 105, 127, 
						7, 120, 102, 103, 232, 59, 233, 72, 
						127, 10, 127, 13, 127, 17
					})]
		[Throws(new string[]
					{
						"java.io.IOException", 
						"net.obteren.xmlreport.SetupException", 
						"net.obteren.format.TemplateParseException", 
						"net.obteren.env.DataSourceException", 
						"net.obteren.tags.TagException", 
						"net.obteren.xmlreport.AlreadyProcessedException", 
						"net.obteren.env.OutputLimitationException", 
						"net.obteren.env.xml.TinyException", 
						"net.obteren.env.InvalidImportException", 
						"net.obteren.report.data.exception.TableForEachExpansionHandlerException"
					})]
		public static void  main(string[] args)
		{
			// Expects -pdf, at least one template and the output path last; for -pdf a.pdf b.pdf
			// out.pdf the templates are a.pdf and b.pdf.
			if (args.Length < 3 || !java.lang.String.instancehelper_equals(args[0], "-pdf"))
			{
				
                Console.Out.WriteLine("usage: JoinReports -pdf template.pdf [template.pdf ...] report.pdf");
			}
			else
			{
				ProcessReport.init();
				ArrayList docs = new ArrayList();
				for (int i = 1; i < args.Length - 1; i++)
				{
					Console.Out.WriteLine(new java.lang.StringBuilder().append("Processing template ").append(args[i]).toString());
                    ProcessPdf.__clinit();
					ProcessPdf rep = new ProcessPdf(new java.io.FileInputStream(args[i]));
					rep.processSetup();
					rep.processComplete();
					docs.add(rep);
				}
				Console.Out.WriteLine(new java.lang.StringBuilder().append("Creating report ").append(args[args.Length - 1]).toString());
				ProcessReport[] documents = (ProcessReport[]) docs.toArray(new ProcessReport[docs.size()]);
				// The output file is opened only after every template has been processed.
				int pages = JoinReports.joinPdf(documents, new java.io.FileOutputStream(args[args.Length - 1]));
				Console.Out.WriteLine(new java.lang.StringBuilder().append("Report created, ").append(pages).append(" pages long").toString());
			}
		}
	}
}
