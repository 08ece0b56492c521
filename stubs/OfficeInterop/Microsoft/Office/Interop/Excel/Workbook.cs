// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.Workbook): a workbook open in the stand-in Excel.
// It runs no macros; its PDF export writes the stand-in's one-page PDF naming the workbook and its size (the export
// options are not applied).

namespace Microsoft.Office.Interop.Excel
{
	public class Workbook
	{
		private readonly Workbooks workbooks;

		internal Workbook(Workbooks workbooks, string fullName)
		{
			this.workbooks = workbooks;
			FullName = fullName;
		}

		/// <summary>The path of the workbook's file.</summary>
		internal string FullName { get; }

		public void RunAutoMacros(XlRunAutoMacro Which)
		{
		}

		public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename, object Quality, object IncludeDocProperties, object IgnorePrintAreas,
			object From, object To, object OpenAfterPublish, object FixedFormatExtClassPtr)
		{
			OfficeInterop.StandInExport.WritePdf("Excel", FullName, (string)Filename);
		}

		public void Close(object SaveChanges, object Filename, object RouteWorkbook)
		{
			workbooks.Close(this);
		}

		public void Activate()
		{
			workbooks.Activate(this);
		}
	}
}
