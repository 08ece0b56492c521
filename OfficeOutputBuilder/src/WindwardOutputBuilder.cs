/*
 * Builds PDF reports from Word, Excel or PowerPoint templates by handing them to Office converter
 * classes. canBuild accepts only PDF reports that have an Open XML template and no passwords, and
 * it refuses PDF/A for Excel. buildReport copies the source stream to a temp file and converts it
 * into a second temp file. For non-PDF/A output it uses iText to stamp extra document info and XMP
 * metadata into a third file, then records the page count and copies the result to the output
 * stream. getPageCount returns the count stored by the last build.
 */
using System;
using System.IO;
using com.itextpdf.text.pdf;
using com.itextpdf.text.xml.xmp;
using java.io;
using java.util;
using log4net;
using net.obteren.env;
using net.obteren.format;
using net.obteren.morph;
using net.obteren.xmlreport;
using Application = Microsoft.Office.Interop.Excel.Application;
using File = System.IO.File;
using PdfWriter = com.itextpdf.text.pdf.PdfWriter;

namespace OfficeOutputBuilder
{
    public class WindwardOutputBuilder : IOutputBuilderEngine
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(WindwardOutputBuilder));

        /// <summary>
        /// Each buildReport sets this once its PDF is complete. When a build fails before that
        /// point, it keeps its earlier value, which is zero at first.
        /// </summary>
        private int pageCount;

        public bool canBuild(ProcessReport report)
        {
            // A report that is not a ProcessPdf, or whose template is not Open XML, is refused
            // before the cast below.
            if (!report.isTemplateTypeOpenXml() || !(report is ProcessPdf))
                return false;
            ProcessPdf process = (ProcessPdf)report;

            // we don't do encryption or watermark - those are done using iText
            if (!string.IsNullOrEmpty(process.getOwnerPassword()) || !string.IsNullOrEmpty(process.getUserPassword()))
                return false;

            // some issues with excel PDF A, so we let iText handle it from RTF
            if (process.isPdfA() && report.isTemplateTypeXLSX())
                return false;

            return true;
        }

        public void buildReport(ProcessReport report, Object application, InputStream sourceDocument, OutputStream generatedDocument)
        {
            String fileTemp = null;
            try
            {

                // we need to write this to a temp file, since this will create the PDF using Office apps which work with file names
                fileTemp = Path.Combine(Path.GetTempPath(), "Windward_TempIntermediate_" + Guid.NewGuid() + "." + report.getTemplateTypeString());
                using (FileStream outFile = File.Create(fileTemp))
                {
                    using (DotNetInputStream inStream = new DotNetInputStream(sourceDocument))
                    {
                        byte[] buf = new byte[16 * 1024];
                        int len;
                        // The loop copies 16 KB at a time until Read returns zero or less.
                        while ((len = inStream.Read(buf, 0, buf.Length)) > 0)
                        {
                            outFile.Write(buf, 0, len);
                        }
                        inStream.Close();
                    }
                    outFile.Close();
                }

                String fileFinal = Path.Combine(Path.GetTempPath(), "Windward_TempFinal_" + Guid.NewGuid() + "." + report.getReportTypeString());

                // application is cast with as, so an object of another type arrives as null, and
                // the Excel and PowerPoint converters then obtain their own application.
                if (report.isTemplateTypeDOCX())
                    WordOutputBuilder.Convert(application as Microsoft.Office.Interop.Word.Application, (ProcessPdf)report, fileTemp, fileFinal);
                else if (report.isTemplateTypeXLSX())
                    ExcelOutputBuilder.Convert(application as Application, (ProcessPdf)report, fileTemp, fileFinal);
                else if (report.isTemplateTypePPTX())
                    PowerPointOutputBuilder.Convert(application as Microsoft.Office.Interop.PowerPoint.Application, (ProcessPdf)report,
                                            fileTemp, fileFinal);
                else
                    throw new ObterenException("Cannot create PDF using template type " + report.getTemplateTypeString());

                // PDF/A output is left as the converter wrote it. Other output is copied through a
                // PdfStamper into a new temp file.
                if (!((ProcessPdf)report).isPdfA())
                {
                    // add "Author" to the PDF meta info and update the "Producer" with jvm and OS info
                    PdfReader reader = new PdfReader(fileFinal);
                    String fileFinal2 = Path.Combine(Path.GetTempPath(), "Windward_TempFinalMetaInfo_" + Guid.NewGuid() + "." + report.getReportTypeString());
                    PdfStamper stamper = new PdfStamper(reader, new FileOutputStream(fileFinal2));
                    HashMap hmap = reader.getInfo();

                    // The info map gets an Author entry with the product version and an
                    // ObriTro.system entry with the Java specification version and the OS name and
                    // version. The same map also goes into the XMP packet.
                    hmap.put("Author", "ObriTro " + ProcessReport.getVersion() + " (.net/Office) www.windward.net");
                    hmap.put("ObriTro.system", "jvm: " + java.lang.System.getProperty("java.specification.version") + ", OS: " + java.lang.System.getProperty("os.name") + ", ver: " + java.lang.System.getProperty("os.version"));
                    stamper.setMoreInfo(hmap);

                    ByteArrayOutputStream baos = new ByteArrayOutputStream();
                    new XmpWriter(baos, hmap).close();
                    stamper.setXmpMetadata(baos.toByteArray());

                    stamper.close();
                    reader.close();

                    // The unstamped file is deleted, and fileFinal now names the stamped copy,
                    // which the code below reads and later deletes.
                    File.Delete(fileFinal);
                    fileFinal = fileFinal2;
                }

                // The page count is read from the final file before it is streamed out.
                PdfReader pages = new PdfReader(fileFinal);
                pageCount = pages.getNumberOfPages();
                pages.close();

                // write out the final file
                using (FileStream inStream = File.OpenRead(fileFinal))
                {
                    DotNetOutputStream outStream = new DotNetOutputStream(generatedDocument);
                    byte[] buf = new byte[16 * 1024];
                    int len;
                    while ((len = inStream.Read(buf, 0, buf.Length)) > 0)
                    {
                        outStream.Write(buf, 0, len);
                    }
                    outStream.Flush();
                    generatedDocument.flush();
                }
                File.Delete(fileTemp);
                File.Delete(fileFinal);
            }
            catch (Exception exs)
            {
                log.Error("buildReport() failed", exs);
                // Every failure is logged and rethrown as an OutputLimitationException with code
                // 7, with the original exception attached.
                throw new OutputLimitationException(7, "buildReport error " + exs.Message, exs);
            }
        }

        /// <summary>
        /// Number of pages of the PDF the last buildReport wrote (the engine takes it as the report's).
        /// </summary>
        public int getPageCount()
        {
            return pageCount;
        }

    }
}
