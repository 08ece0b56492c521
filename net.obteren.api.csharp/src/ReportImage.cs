/*
 * Wraps the image engine process, which renders a template into one byte array per page rather
 * than into a single output stream. The FORMAT values are the engine's numeric codes, passed as
 * int when the engine is built. Pages reads the rendered pages back, and Duplicate is refused.
 */
using System;
using System.IO;

namespace net.obteren.api.csharp
{
    public class ReportImage : Report
    {
        public enum FORMAT
        {
            BMP = 4,
            EPS = 12,
            GIF = 5,
            JPG = 2,
            PNG = 1,
            TIF = 3
        }

        private net.obteren.xmlreport.ProcessImage proc => (net.obteren.xmlreport.ProcessImage)engineProcess;

        public ReportImage(Stream template, FORMAT imageFormat, int dpi)
        {
            ctorOutput(null);
            // The format is sent as its number, for example FORMAT.PNG as 1 and FORMAT.EPS as 12;
            // the two-argument constructor leaves dpi to the engine.
            engineProcess = new net.obteren.xmlreport.ProcessImage(new morph.JavaInputStream(template), (int)imageFormat, dpi);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public ReportImage(Stream template, FORMAT imageFormat)
        {
            ctorOutput(null);
            engineProcess = new net.obteren.xmlreport.ProcessImage(new morph.JavaInputStream(template), (int)imageFormat);
            Properties = new ReportProperties(engineProcess.getProperties());
        }

        public override Report Duplicate(Stream output)
        {
            throw new NotSupportedException("Unsupported for images as this writes an array of page objects, not a single output stream.");
        }

        public FORMAT ImageFormat
        {
            // Casts the engine's code back to FORMAT; a code with no matching member still casts
            // and gives an unnamed FORMAT value.
            get => (FORMAT)proc.getImageFormat();
        }
        public int Dpi
        {
            get { return proc.getDpi(); }
        }

        public System.Collections.Generic.List<byte[]> Pages
        {
            get
            {
                java.util.List jPages = proc.getPages();
                // Null becomes an empty list here. Every element must be a byte array, or the cast
                // throws InvalidCastException.
                if (null == jPages)
                    return new System.Collections.Generic.List<byte[]>();

                var retval = new System.Collections.Generic.List<byte[]>(jPages.size());
                var e = jPages.iterator();
                while (e.hasNext())
                {
                    retval.Add((byte[])e.next());
                }
                return retval;
            }
        }
    }
}
