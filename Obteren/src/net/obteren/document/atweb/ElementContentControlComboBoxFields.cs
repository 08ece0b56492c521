/*
 * Adds a string array of items and a nullable Integer indexResult to the form content control
 * data.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementContentControlComboBoxFields : ElementContentControlFormFields
	{
		public string[] items;
		public Integer indexResult;
	}
}
