// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.Presentation): a presentation open in the
// stand-in PowerPoint. Its PDF export writes the stand-in's one-page PDF naming the presentation and its size (the
// export options, PDF/A included, are not applied).

using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public class Presentation
	{
		private readonly Presentations presentations;

		private readonly string fullName;

		internal Presentation(Presentations presentations, string fullName)
		{
			this.presentations = presentations;
			this.fullName = fullName;
		}

		public bool Final { get; set; }

		public MsoTriState Saved { get; set; }

		public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent, MsoTriState FrameSlides,
			PpPrintHandoutOrder HandoutOrder, PpPrintOutputType OutputType, MsoTriState PrintHiddenSlides, PrintRange PrintRange,
			PpPrintRangeType RangeType, string SlideShowName, bool IncludeDocProperties, bool KeepIRMSettings, bool DocStructureTags,
			bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter)
		{
			OfficeInterop.StandInExport.WritePdf("PowerPoint", fullName, Path);
		}

		public void Close()
		{
			presentations.Close(this);
		}
	}
}
