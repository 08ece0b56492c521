// Stand-in for PDFTron PDFNet (pdftron.PDF.PageIterator): walks the pages of a document.

using System.Collections.Generic;

namespace pdftron.PDF
{
	public class PageIterator
	{
		private readonly List<Page> pages;
		private int position;

		internal PageIterator(List<Page> pages, int position)
		{
			this.pages = pages;
			this.position = position;
		}

		public bool HasNext()
		{
			return position < pages.Count;
		}

		public Page Current()
		{
			return pages[position];
		}

		public void Next()
		{
			position++;
		}
	}
}
