/*
 * Converts a presentation file to PDF through PowerPoint automation. When given null, Convert
 * attaches to a running PowerPoint or starts a maximized one; otherwise it uses the application it
 * is given. It saves the alert, feature-install, document-panel, visibility and macro-security
 * settings and replaces them with quiet values. Once the presentation has opened, it exports it to
 * PDF, with PDF/A chosen by the report, then restores the saved settings and closes the
 * presentation. The outer finally releases the COM objects and quits PowerPoint only when Convert
 * started it.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using net.obteren.env;
using net.obteren.xmlreport;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using Exception = System.Exception;

namespace OfficeOutputBuilder
{
    public class PowerPointOutputBuilder
    {
        public static void Convert(Application pptx, ProcessPdf process, string inputFile, string outputFile)
        {

            Presentation ppt = null;
            Presentations presentations = null;

            MsoFeatureInstall featureInstall = 0;
            bool displayDocumentInformationPanel = false;
            PpAlertLevel displayAlert = PpAlertLevel.ppAlertsNone;
            var visible = MsoTriState.msoTrue;
            var automationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
            bool optionsSet = false;
            // createdPowerPoint marks an instance started here, which is the only kind that is
            // quit at the end. releasePowerPoint marks any instance Convert obtained itself,
            // whether attached or started, and that reference is released at the end.
            bool createdPowerPoint = false;
            bool releasePowerPoint = (pptx == null);

            try
            {
                // if PowerPoint was already up, it returns. we want a visible PowerPoint with a maximized window
                if (pptx == null)
                {
                    try
                    {
                        // GetActiveObject throws when no PowerPoint is registered as running,
                        // which sends control to the catch that starts a new one.
                        pptx = (Application)Marshal.GetActiveObject("PowerPoint.Application");
                    }
                    catch (Exception exs)
                    {
                        pptx = new ApplicationClass { WindowState = PpWindowState.ppWindowMaximized };
                        createdPowerPoint = true;
                    }
                }

                try
                {
                    displayAlert = pptx.DisplayAlerts;
                    featureInstall = pptx.FeatureInstall;
                    displayDocumentInformationPanel = pptx.DisplayDocumentInformationPanel;
                    visible = pptx.Visible;
                    automationSecurity = pptx.AutomationSecurity;
                    // This is set once all five values are read, so the restore step runs only
                    // with a full set of saved values.
                    optionsSet = true;
                    pptx.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                    pptx.FeatureInstall = 0;
                    pptx.DisplayDocumentInformationPanel = false;
                    pptx.DisplayAlerts = PpAlertLevel.ppAlertsNone;
                    pptx.Visible = MsoTriState.msoTrue;
                    pptx.AutomationSecurity = MsoAutomationSecurity.msoAutomationSecurityLow;
                }
                catch (Exception exs)
                {
                    TRAP.trap();
                }

                presentations = pptx.Presentations;

                // The presentation is opened read-write, untitled, with a window, and with repair
                // allowed.
                ppt = presentations.Open2007(inputFile, MsoTriState.msoFalse,
                                              MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoTrue);

                //http://msdn.microsoft.com/en-us/library/office/ff745383.aspx
                try
                {
                    // This clears the marked-as-final state before the export.
                    ppt.Final = false;
                    // The export uses print intent and slides only, leaves out hidden slides and
                    // covers all slides. It includes document properties and structure tags, uses
                    // bitmaps for fonts that can't be embedded, and applies ISO 19005-1 (PDF/A)
                    // compliance when the report asks for PDF/A.
                    ppt.ExportAsFixedFormat(outputFile, PpFixedFormatType.ppFixedFormatTypePDF, PpFixedFormatIntent.ppFixedFormatIntentPrint, MsoTriState.msoFalse, 
                        PpPrintHandoutOrder.ppPrintHandoutVerticalFirst, PpPrintOutputType.ppPrintOutputSlides, MsoTriState.msoFalse, 
                        null, PpPrintRangeType.ppPrintAll, "", true, true, true,
                        true, process.isPdfA(), System.Type.Missing); 
                    // Marking the presentation saved lets Close discard it without a save prompt.
                    ppt.Saved = MsoTriState.msoTrue;
                }
                finally
                {
                    try
                    {
                        if (optionsSet)
                        {
                            pptx.FeatureInstall = featureInstall;
                            pptx.DisplayDocumentInformationPanel = displayDocumentInformationPanel;
                            pptx.DisplayAlerts = displayAlert;
                            pptx.AutomationSecurity = automationSecurity;
                            // A PowerPoint started here keeps the visible state it was given until
                            // it is quit.
                            if (!createdPowerPoint)
                                pptx.Visible = visible;
                        }
                    }
                    catch (Exception exs)
                    {
                        TRAP.trap();
                    }

                    ppt.Close();
                }
            }
            finally
            {
                try
                {
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    if (ppt != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(ppt);

                    if (presentations != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(presentations);

                    // An instance passed in by the caller is neither quit nor released.
                    if (releasePowerPoint)
                    {
                        if (pptx != null && createdPowerPoint)
                            pptx.Quit();

                        if (pptx != null)
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(pptx);
                    }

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
