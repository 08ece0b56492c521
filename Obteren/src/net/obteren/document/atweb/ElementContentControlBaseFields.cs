/*
 * Abstract base storing sdtPr and sdtEndPr strings, an integer mode and a populated flag.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public abstract class ElementContentControlBaseFields : ElementFields
	{
		public string sdtPr;
		public string sdtEndPr;
		public Integer mode;
		public Boolean populated;
	}
}
