/*
 * Converts an Excel workbook file to a PDF file through Excel automation. Convert uses the Excel
 * instance it is given or starts one, and saves the current alert and event settings into a bool
 * array. It then switches Excel to silent settings, opens the input, runs its auto-open macros and
 * exports it as PDF. Its finally block closes the workbook if that has not happened yet, restores
 * the saved settings, releases the COM objects and quits Excel only when Convert started it.
 * SetExcelOptions applies a seven-slot array and never reads slot zero.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using net.obteren.env;
using net.obteren.xmlreport;
using Application = Microsoft.Office.Interop.Excel.Application;
using Type = System.Type;

namespace OfficeOutputBuilder
{
    public class ExcelOutputBuilder
    {
		public static void Convert(Application excel, ProcessPdf process, string inputFile, string outputFile)
		{
			Workbooks wbs = null;
			Workbook wbOldActive = null;
            Workbook workbookOpen = null;
			MsoFeatureInstall featureInstall = 0;
            // Slots 1 to 6 hold DisplayAlerts, AskToUpdateLinks, AlertBeforeOverwriting,
            // EnableLargeOperationAlert, Interactive and EnableEvents. They start from the
            // all-true defaults and are overwritten below with Excel's current values.
            bool[] excelOptions = new bool[7];
            defaultExcelOptions.CopyTo(excelOptions, 0);
            bool excelOptionsSet = false;
			bool createdExcel = (excel == null);
			bool workbookClosed = false;

			try
			{
				if (excel == null)
					excel = new ApplicationClass();

				// do this in it's own block as excel COM exceptions are likely
				try
				{
					featureInstall = excel.FeatureInstall;
					excelOptions[1] = excel.DisplayAlerts;
					excelOptions[2] = excel.AskToUpdateLinks;
					excelOptions[3] = excel.AlertBeforeOverwriting;
					excelOptions[4] = excel.EnableLargeOperationAlert;
					excelOptions[5] = excel.Interactive;
					excelOptions[6] = excel.EnableEvents;
                    // This is set only after every value was read, so the finally block restores
                    // settings only from a complete saved array.
                    excelOptionsSet = true;
					// IGNORE/IGNORE keeps excel from asking about links and updating them.
					excel.ScreenUpdating = false;
					excel.FeatureInstall = 0;
					SetExcelOptions(excel, silentExcelOptions);
				}
				catch (Exception exs)
				{
					TRAP.trap();
				}

				wbs = excel.Workbooks;
                wbOldActive = excel.ActiveWorkbook;

                object missing = System.Reflection.Missing.Value;
                // The arguments set UpdateLinks to true, ReadOnly to false,
                // IgnoreReadOnlyRecommended to true and AddToMru to false, and leave Excel's
                // defaults for the rest.
                workbookOpen = wbs.Open(inputFile, true, false,
					missing,  missing,  missing,  true,
					missing,  missing,  missing,  missing,  missing,  false,  missing,  missing);
				workbookOpen.RunAutoMacros(XlRunAutoMacro.xlAutoOpen);
				XlFixedFormatQuality format = XlFixedFormatQuality.xlQualityStandard;
				// The export uses standard quality, includes document properties, honors print
				// areas and does not open the PDF after publishing.
				workbookOpen.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, outputFile, format, true, false, Type.Missing, Type.Missing, false, Type.Missing);

				workbookOpen.Close(false, missing, missing);
				// This marks the workbook as closed so the finally block does not close it a
				// second time.
				workbookClosed = true;
                if (wbOldActive != null)
                    wbOldActive.Activate();
			}
			finally
			{
				try
				{
					if (workbookOpen != null && !workbookClosed)
						workbookOpen.Close(false, Type.Missing, Type.Missing);
				}
				catch (Exception exs)
				{
					TRAP.trap();
				}

				try
				{
					if (excelOptionsSet)
					{
						excel.ScreenUpdating = true;
						excel.FeatureInstall = featureInstall;
						SetExcelOptions(excel, excelOptions);
					}
				}
				catch (Exception exs)
				{
					TRAP.trap();
				}

				try
				{
					// Collecting and waiting for finalizers before and after the releases frees
					// COM wrappers still held by unreachable objects.
					GC.Collect();
					GC.WaitForPendingFinalizers();

					if (workbookOpen != null)
						System.Runtime.InteropServices.Marshal.ReleaseComObject(workbookOpen);

                    if (wbOldActive != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(wbOldActive);

                    if (wbs != null)
						System.Runtime.InteropServices.Marshal.ReleaseComObject(wbs);

					// Only an instance Convert created is quit and released; a caller's Excel is
					// left running and is not released here.
					if (createdExcel && excel != null)
					{
						excel.Quit();
						System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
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


        // turns off excel alerts, etc. so we can run headless
        //		DisplayAlerts = false;
        //		AskToUpdateLinks = false;
        //		AlertBeforeOverwriting = false;
        //		EnableLargeOperationAlert = false;
        //		Interactive = false;
        //		EnableEvents = true;
        private static readonly bool[] silentExcelOptions = {true, false, false, false, false, false, true};

        // turns on excel alerts, etc.
        //		DisplayAlerts = true;
        //		AskToUpdateLinks = true;
        //		AlertBeforeOverwriting = true;
        //		EnableLargeOperationAlert = true;
        //		Interactive = true;
        //		EnableEvents = true;
        private static readonly bool[] defaultExcelOptions = {true, true, true, true, true, true, true};

	    private static void SetExcelOptions(Application excel, bool[] options)
        {
            excel.DisplayAlerts = options[1];
            excel.AskToUpdateLinks = options[2];
            excel.AlertBeforeOverwriting = options[3];
            excel.EnableLargeOperationAlert = options[4];
            excel.Interactive = options[5];
            excel.EnableEvents = options[6];
        }
	}
}
