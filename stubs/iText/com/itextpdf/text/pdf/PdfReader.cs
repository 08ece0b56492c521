// Replacement for iText 5 (com.itextpdf.text.pdf.PdfReader) over iTextSharp.LGPLv2.Core: reads a PDF (its pages,
// their sizes and rotation, its information dictionary and outline) to import its pages or stamp it.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfReader : java.lang.Object
	{
		/// <summary>Whether PDFs protected by an owner password may be read without it (set by the caller;
		/// iTextSharp opens such documents for reading in any case).</summary>
		public static bool unethicalreading;

		internal readonly I.PdfReader reader;

		/// <summary>Class initialization hooks the converted callers call.</summary>
		public static void __clinit()
		{
		}

		/// <summary>Reads the PDF from <paramref name="input"/> (left open).</summary>
		public PdfReader(java.io.InputStream input)
		{
			reader = open(() => new I.PdfReader(JavaStreams.readAll(input)));
		}

		public PdfReader(string filename)
		{
			reader = open(() => new I.PdfReader(filename));
		}

		private static I.PdfReader open(global::System.Func<I.PdfReader> read)
		{
			try
			{
				return read();
			}
			catch (global::System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message, e);
			}
			catch (global::System.Exception e) when (!(e is java.lang.Throwable))
			{
				throw new java.io.IOException(e.Message, e);
			}
		}

		public virtual int getNumberOfPages()
		{
			return reader.NumberOfPages;
		}

		/// <summary>The media box of page <paramref name="index"/> (from 1), without its rotation.</summary>
		public virtual Rectangle getPageSize(int index)
		{
			return new Rectangle(reader.GetPageSize(index));
		}

		public virtual int getPageRotation(int index)
		{
			return reader.GetPageRotation(index);
		}

		/// <summary>Turns the named destinations of links into explicit ones.</summary>
		public virtual void consolidateNamedDestinations()
		{
			reader.ConsolidateNamedDestinations();
		}

		/// <summary>The information dictionary (Title, Author, Producer...) as strings.</summary>
		public virtual java.util.HashMap getInfo()
		{
			java.util.HashMap info = new java.util.HashMap();
			foreach (var pair in reader.Info)
				info.put(pair.Key, pair.Value);
			return info;
		}

		public virtual void close()
		{
			reader.Close();
		}
	}
}
