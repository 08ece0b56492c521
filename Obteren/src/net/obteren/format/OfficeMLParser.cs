/*
 * Reads a zipped template and builds a Document from it through one of three readers. setProc may
 * be called before parse to supply the process report and its properties; without it, parse uses
 * fresh default properties. parse opens the stream with OfficeZipParser, picks a docx, xlsx or
 * pptx reader from the detected file type, stores it in parser, and drives the zip parser with it.
 * After that the detected type replaces version, and getDocument and close use the stored reader.
 * TinyException failures become TemplateParseException, carrying the reader's element path and
 * count where a reader exists.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.io;
using net.obteren.env;
using net.obteren.xmlreport;
using net.obteren.format.docx;
using net.obteren.format.pptx;
using net.obteren.format.xlsx;
using net.obteren.env.xml;
using net.obteren.document;

namespace net.obteren.format;


public class OfficeMLParser
    : java.lang.Object
    , TemplateParser
{
    /// <summary>
    /// Holds the value from the constructor, which is passed to OfficeZipParser; after a successful
    /// reader choice it is replaced by the detected file type.
    /// </summary>
    private int version;
    /// <summary>
    /// Null until parse picks a reader; getDocument depends on parse having set it.
    /// </summary>
    private IOfficeML parser;
    private int parseFlags;
    private ProcessReport proc;
    [LineNumberTable(new byte[] { 159, 186, 104, 103, 103 }), MethodImpl(MethodImplOptions.NoInlining)]
    public OfficeMLParser(int version, int parseFlags)
    {
        this.version = version;
        this.parseFlags = parseFlags;
    }

    public virtual int getVersion()
    {
        return this.version;
    }

    public virtual IOfficeML getParser()
    {
        return this.parser;
    }

    [LineNumberTable(new byte[] { 8, 187, 115, 191, 11, 120, 113, 162, 109, 113, 162, 120, 113, 130, 101, 172, 140, 108, 248, 73, 226, 58, 97, 109, 113, 104, 115, 159, 4 }), MethodImpl(MethodImplOptions.NoInlining)]
    [Throws(new string[] {"net.obteren.format.TemplateParseException", "java.io.IOException"})]
    public virtual void parse(InputStream @in)
    {
        // Without a process report, the reader still receives a properties object, just a default
        // one.
        ReportProperties properties = (this.proc == null ? new ReportProperties() : this.proc.getProperties());
        try
        {
            OfficeZipParser officeZipParser = new OfficeZipParser(this.version, @in, properties);
            int fileType = officeZipParser.getFileType();
            switch (fileType)
            {
                // Each pair of type codes maps to one reader; the pptx reader is the only one
                // built without parseFlags.
                case 8:
                case 12:
                {
                    this.parser = new DocxParser(officeZipParser, this.parseFlags, properties);
                    this.parser.setProc(this.proc);
                    break;
                }
                case 9:
                case 11:
                {
                    this.parser = new XlsxParser(officeZipParser, this.parseFlags, properties);
                    this.parser.setProc(this.proc);
                    break;
                }
                case 10:
                case 13:
                {
                    this.parser = new PptxParser(officeZipParser, properties);
                    this.parser.setProc(this.proc);
                    break;
                }
                // Any other type code is rejected before version or the zip parser's parse run, so
                // version keeps its constructor value.
                default:
                {
                    TRAP.trap();
                    throw new TemplateParseException(TemplateParseException.TYPE_NOT_OPENXML_FILE);
                }
            }
            // Overwrites version with the detected type, so getVersion after parse reports what
            // was actually found.
            this.version = officeZipParser.getFileType();
            // The chosen reader receives the package's contents through the zip parser.
            officeZipParser.parse(this.parser);
            officeZipParser.close();
        }
        catch (TinyException tinyException)
        {
            // When the low-level failure wraps a TemplateParseException, that original exception
            // is rethrown as it is.
            if (tinyException.getCause() is TemplateParseException)
            {
                throw (TemplateParseException)tinyException.getCause();
            }
            // A null parser means the failure came before a reader was chosen, so no element path
            // or count exists and an empty path with 0 is reported.
            if (this.parser == null)
            {
                throw new TemplateParseException(tinyException, TemplateParseException.TYPE_PARSE_ERROR, "", 0);
            }
            // Otherwise the reader's current element path and element count locate where parsing
            // stopped.
            throw new TemplateParseException(tinyException, TemplateParseException.TYPE_PARSE_ERROR, this.parser.getStackPath(), this.parser.getNumElements());
        }
    }

    /// <summary>
    /// Closes the reader; a parse that failed before a reader was chosen (a package that cannot be
    /// read) left none, and there is nothing to close, so the parse's own error reaches the caller.
    /// </summary>
    [LineNumberTable(new byte[] { 53, 109 }), MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void close()
    {
        if (this.parser != null)
            this.parser.close();
    }

    [LineNumberTable((ushort)121), MethodImpl(MethodImplOptions.NoInlining)]
    public virtual net.obteren.document.Document getDocument()
    {
        // Gives the document the reader built during parse.
        return this.parser.getDocument();
    }

    public virtual ProcessReport getProc()
    {
        return this.proc;
    }

    public virtual void setProc(ProcessReport proc)
    {
        this.proc = proc;
    }
}
