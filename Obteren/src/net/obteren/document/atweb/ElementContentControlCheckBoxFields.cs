/*
 * Adds one nullable checked flag; the @ prefix lets the C# keyword serve as a name.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementContentControlCheckBoxFields : ElementContentControlFormFields
	{
		public Boolean @checked;
	}
}
