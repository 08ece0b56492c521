// Replacement for iText 5 (com.itextpdf.text.pdf.SimpleBookmark) over iTextSharp.LGPLv2.Core: the outline of a PDF
// as a list of maps (Title, Action, Page..., Kids for the entries under one).

namespace com.itextpdf.text.pdf
{
	public class SimpleBookmark : java.lang.Object
	{
		/// <summary>The outline of the document read, or null when it has none.</summary>
		public static java.util.List getBookmark(PdfReader reader)
		{
			var outline = iTextSharp.text.pdf.SimpleBookmark.GetBookmark(reader.reader);
			return outline == null ? null : toList(outline);
		}

		private static java.util.List toList(global::System.Collections.Generic.IList<global::System.util.INullValueDictionary<string, object>> entries)
		{
			java.util.List list = new java.util.ArrayList();
			foreach (var entry in entries)
			{
				java.util.HashMap map = new java.util.HashMap();
				foreach (var pair in entry)
				{
					object value = pair.Value;
					if (value is global::System.Collections.Generic.IList<global::System.util.INullValueDictionary<string, object>> kids)
						value = toList(kids);
					map.put(pair.Key, value);
				}
				list.add(map);
			}
			return list;
		}
	}
}
