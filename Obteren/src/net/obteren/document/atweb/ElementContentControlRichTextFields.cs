/*
 * Declares its own text field, which hides the text field inherited from the plain text holder.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class ElementContentControlRichTextFields : ElementContentControlPlainTextFields
	{
		public string text;
	}
}
