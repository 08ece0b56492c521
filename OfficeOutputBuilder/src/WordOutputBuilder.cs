/*
 * Converts a DOCX file to PDF through Word automation: the document is opened read-only, exported,
 * and closed without saving. A Word passed in is reused, with its alert level and visibility
 * switched off for the run and put back afterwards. A null Word makes a new instance, which is
 * quit when done. The finally block then drops the COM references, with garbage collection passes
 * around the releases.
 */
using System;
using Microsoft.Office.Interop.Word;
using net.obteren.env;
using net.obteren.xmlreport;
using Application = Microsoft.Office.Interop.Word.Application;

namespace OfficeOutputBuilder
{
    public class WordOutputBuilder
    {
        /// <summary>
        /// Converts a DOCX file to PDF with Word: the given Word program, or a new one (ended when
        /// done); its alerts are off while the document is open, as in the Excel and PowerPoint
        /// builders.
        /// </summary>
        public static void Convert(Application word, ProcessPdf process, string inputFile, string outputFile)
        {
            Documents documents = null;
            Document document = null;
            WdAlertLevel displayAlerts = WdAlertLevel.wdAlertsNone;
            bool visible = false;
            // Set only after both old values are read, so the restore below never writes values
            // that were not captured.
            bool optionsSet = false;
            // Only an instance created here is quit and released; a caller's Word keeps running.
            bool createdWord = (word == null);

            try
            {
                if (word == null)
                    word = new ApplicationClass();

                try
                {
                    displayAlerts = word.DisplayAlerts;
                    visible = word.Visible;
                    optionsSet = true;
                    word.DisplayAlerts = WdAlertLevel.wdAlertsNone;
                    word.Visible = false;
                }
                catch (Exception exs)
                {
                    TRAP.trap();
                }

                documents = word.Documents;
                object missing = System.Reflection.Missing.Value;
                // Positional arguments: no conversion prompt, read-only, not added to recent
                // files, opened invisibly, and no encoding dialog.
                document = documents.Open(inputFile, false, true, false, missing, missing, missing, missing, missing,
                    missing, missing, false, missing, missing, true, missing);
                try
                {
                    document.ExportAsFixedFormat(outputFile, WdExportFormat.wdExportFormatPDF, UseISO19005_1: process.isPdfA());
                }
                finally
                {
                    // Runs even when the export throws, so the document is never left open in
                    // Word.
                    document.Close(WdSaveOptions.wdDoNotSaveChanges);
                }
            }
            finally
            {
                try
                {
                    if (optionsSet && !createdWord)
                    {
                        word.DisplayAlerts = displayAlerts;
                        word.Visible = visible;
                    }
                }
                catch (Exception exs)
                {
                    TRAP.trap();
                }

                try
                {
                    if (createdWord && word != null)
                        word.Quit();

                    // Forcing a collection and waiting for finalizers lets wrappers of
                    // intermediate COM objects go before the explicit releases, and the second
                    // pass after them clears what is left.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    if (document != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(document);

                    if (documents != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(documents);

                    if (createdWord && word != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(word);

                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
                catch (Exception exs)
                {
                    TRAP.trap();
                }
            }
        }
    }
}
