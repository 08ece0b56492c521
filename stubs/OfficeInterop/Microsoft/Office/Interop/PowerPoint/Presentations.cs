// Stand-in for the Office interop (Microsoft.Office.Interop.PowerPoint.Presentations): the open presentations of the
// stand-in PowerPoint. Open2007 takes the file name and ignores the other options; the file must exist.

using System.Collections.Generic;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
	public class Presentations
	{
		private readonly List<Presentation> open = new List<Presentation>();

		internal Presentations()
		{
		}

		public Presentation Open2007(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow, MsoTriState OpenAndRepair)
		{
			Presentation presentation = new Presentation(this, OfficeInterop.StandInExport.Existing(FileName));
			open.Add(presentation);
			return presentation;
		}

		internal void Close(Presentation presentation)
		{
			open.Remove(presentation);
		}

		internal void CloseAll()
		{
			open.Clear();
		}
	}
}
