/*
 * Holds a requires string, a ListBody body, raw XML text, and a map of ids.
 */
namespace net.obteren.document.atweb
{
	public class ElementChoiceFields : ElementFields
	{
		public string choiceRequires;
		public ListBody body;
		public string xml;
		public java.util.Map mapIds;
	}
}
