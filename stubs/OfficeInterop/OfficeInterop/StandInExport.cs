// Stand-in for the Office interop: the PDF that every stand-in "export as PDF" writes. It is not a rendering of the
// document: one page that names the program, the document and its size in bytes.

using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace OfficeInterop
{
	internal static class StandInExport
	{
		/// <summary>Writes to <paramref name="pdfFile"/> a one-page PDF naming <paramref name="document"/> (which must exist).</summary>
		internal static void WritePdf(string program, string document, string pdfFile)
		{
			long size = new FileInfo(document).Length;
			using (FileStream output = new FileStream(pdfFile, FileMode.Create, FileAccess.Write))
			{
				Document pdf = new Document(PageSize.Letter);
				PdfWriter.GetInstance(pdf, output);
				pdf.AddCreator(program + " (Office interop stand-in)");
				pdf.Open();
				pdf.Add(new Paragraph(program + " stand-in: the document is not rendered."));
				pdf.Add(new Paragraph(Path.GetFileName(document) + ", " + size + " bytes"));
				pdf.Close();
			}
		}

		/// <summary>The path of a document to open; a file that does not exist fails as Office does.</summary>
		internal static string Existing(string path)
		{
			if (!File.Exists(path))
				throw new FileNotFoundException("The file cannot be found.", path);
			return Path.GetFullPath(path);
		}
	}
}
