// Replacement for iText 5 (com.itextpdf.text.Phrase) over iTextSharp.LGPLv2.Core: a list of chunks (a line or a
// paragraph of text) with its leading.

namespace com.itextpdf.text
{
	public class Phrase : java.util.ArrayList, Element
	{
		protected internal float leading = float.NaN;

		public Phrase()
		{
		}

		public Phrase(Chunk chunk)
		{
			add(chunk);
		}

		/// <summary>The chunks of the phrase and of the phrases it holds, in order.</summary>
		public virtual java.util.List getChunks()
		{
			java.util.List chunks = new java.util.ArrayList();
			for (int i = 0; i < size(); i++)
			{
				object o = get(i);
				if (o is Chunk)
					chunks.add(o);
				else if (o is Phrase p)
					chunks.addAll(p.getChunks());
			}
			return chunks;
		}

		public virtual void setLeading(float leading)
		{
			this.leading = leading;
		}
	}
}
