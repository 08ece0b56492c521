/*
 * Adds a single text string to the form content control fields.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class ElementContentControlPlainTextFields : ElementContentControlFormFields
	{
		public string text;
	}
}
