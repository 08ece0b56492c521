// Replacement for iText 5 (com.itextpdf.text.pdf.PdfDictionary) over iTextSharp.LGPLv2.Core: a PDF dictionary; a
// dictionary read back from another one is a view of the same iTextSharp dictionary.

using I = iTextSharp.text.pdf;

namespace com.itextpdf.text.pdf
{
	public class PdfDictionary : PdfObject
	{
		public PdfDictionary()
			: base(new I.PdfDictionary())
		{
		}

		internal PdfDictionary(I.PdfDictionary inner)
			: base(inner)
		{
		}

		internal I.PdfDictionary dict
		{
			get { return (I.PdfDictionary)inner; }
		}

		public virtual void put(PdfName key, PdfObject value)
		{
			if (value == null)
				dict.Remove(key.name);
			else
				dict.Put(key.name, value.inner);
		}

		public virtual PdfObject get(PdfName key)
		{
			return wrap(dict.Get(key.name));
		}
	}
}
