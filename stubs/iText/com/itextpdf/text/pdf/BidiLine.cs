// Replacement for iText 5 (com.itextpdf.text.pdf.BidiLine) over iTextSharp.LGPLv2.Core: the text of a column being
// laid out, of which ColumnText asks where a line's text ends once its trailing white space is trimmed (a subclass
// may keep the white space).

namespace com.itextpdf.text.pdf
{
	public class BidiLine : java.lang.Object
	{
		protected internal char[] text = new char[0];
		protected internal int totalTextLength;

		/// <summary>Class initialization hook the converted subclasses call.</summary>
		public static void __clinit()
		{
		}

		public BidiLine()
		{
		}

		internal void setText(char[] text)
		{
			this.text = text;
			totalTextLength = text.Length;
		}

		public static bool isWS(char c)
		{
			return c <= ' ';
		}

		/// <summary>The index of the last character of text[startIdx..endIdx] that is not white space
		/// (startIdx - 1 when there is none).</summary>
		public virtual int trimRight(int startIdx, int endIdx)
		{
			int idx = endIdx;
			for (; idx >= startIdx; --idx)
			{
				if (!isWS(text[idx]))
					break;
			}
			return idx;
		}

		/// <summary>As trimRight, for a line that ends the text.</summary>
		public virtual int trimRightEx(int startIdx, int endIdx)
		{
			return trimRight(startIdx, endIdx);
		}

		/// <summary>The index of the first character of text[startIdx..endIdx] that is not white space.</summary>
		public virtual int trimLeft(int startIdx, int endIdx)
		{
			int idx = startIdx;
			for (; idx <= endIdx; ++idx)
			{
				if (!isWS(text[idx]))
					break;
			}
			return idx;
		}
	}
}
