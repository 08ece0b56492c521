/*
 * Abstract field data: a simple flag, field and instruction text strings, a ListBody body, a
 * language, and previous and next page elements.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public abstract class ElementFieldFields : ElementFields
	{
		public Boolean isSimple;
		public string field;
		public string instrText;
		public ListBody body;
		public LangProperty lang;
		public net.obteren.document.element.Element previousPage;
		public net.obteren.document.element.Element nextPage;
	}
}
