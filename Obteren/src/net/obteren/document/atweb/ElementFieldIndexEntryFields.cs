/*
 * Index entry data: text, bold and italic flags, reference text, page number and reference id.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementFieldIndexEntryFields : ElementFieldFields
	{
		public string text;
		public Boolean bold;
		public Boolean italic;
		public string refText;
		public Integer pageNum;
		public Integer refId;
	}
}
