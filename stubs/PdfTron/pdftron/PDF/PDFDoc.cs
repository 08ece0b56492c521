// Stand-in for PDFTron PDFNet (pdftron.PDF.PDFDoc): a PDF document: its pages (read through iTextSharp) and its
// bytes, saved as they were read.

using System.Collections.Generic;

namespace pdftron.PDF
{
	public class PDFDoc : System.IDisposable
	{
		internal readonly List<Page> pages = new List<Page>();
		internal byte[] bytes;

		/// <summary>An empty document.</summary>
		public PDFDoc()
		{
			PDFNet.check();
		}

		/// <summary>The document in <paramref name="stream"/>.</summary>
		public PDFDoc(System.IO.Stream stream)
		{
			PDFNet.check();
			var buffer = new System.IO.MemoryStream();
			stream.CopyTo(buffer);
			load(buffer.ToArray());
		}

		internal void load(byte[] pdf)
		{
			try
			{
				var reader = new iTextSharp.text.pdf.PdfReader(pdf);
				pages.Clear();
				for (int i = 1; i <= reader.NumberOfPages; i++)
				{
					iTextSharp.text.Rectangle size = reader.GetPageSizeWithRotation(i);
					pages.Add(new Page(i, size.Width, size.Height));
				}
				reader.Close();
				bytes = pdf;
			}
			catch (System.Exception e) when (!(e is Common.PDFNetException))
			{
				throw new Common.PDFNetException("Not a PDF document: " + e.Message, e);
			}
		}

		public int GetPageCount()
		{
			return pages.Count;
		}

		public PageIterator GetPageIterator()
		{
			return new PageIterator(pages, 0);
		}

		/// <summary>Writes the document to the file; a document with no content throws.</summary>
		public void Save(string path, SDF.SDFDoc.SaveOptions options)
		{
			if (bytes == null)
				throw new Common.PDFNetException("The document has no pages to save.");
			System.IO.File.WriteAllBytes(path, bytes);
		}

		public void Close()
		{
			pages.Clear();
			bytes = null;
		}

		public void Dispose()
		{
			Close();
		}
	}
}
