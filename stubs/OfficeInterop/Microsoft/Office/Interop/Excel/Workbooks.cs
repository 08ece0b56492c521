// Stand-in for the Office interop (Microsoft.Office.Interop.Excel.Workbooks): the open workbooks of the stand-in Excel.
// Open takes the file name and ignores the other options; the file must exist.

using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
	public class Workbooks
	{
		private readonly ApplicationClass application;

		private readonly List<Workbook> open = new List<Workbook>();

		internal Workbooks(ApplicationClass application)
		{
			this.application = application;
		}

		public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
			object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter, object AddToMru,
			object Local, object CorruptLoad)
		{
			Workbook workbook = new Workbook(this, OfficeInterop.StandInExport.Existing(Filename));
			open.Add(workbook);
			application.ActiveWorkbook = workbook;
			return workbook;
		}

		internal void Activate(Workbook workbook)
		{
			application.ActiveWorkbook = workbook;
		}

		internal void CloseAll()
		{
			open.Clear();
			application.ActiveWorkbook = null;
		}

		internal void Close(Workbook workbook)
		{
			open.Remove(workbook);
			if (application.ActiveWorkbook == workbook)
				application.ActiveWorkbook = open.Count == 0 ? null : open[open.Count - 1];
		}
	}
}
