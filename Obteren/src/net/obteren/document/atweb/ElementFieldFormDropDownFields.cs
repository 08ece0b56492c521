/*
 * Adds default and result indexes as nullable Integers and the list entries as a string array.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementFieldFormDropDownFields : ElementFieldFormFields
	{
		public Integer indexDefault;
		public Integer indexResult;
		public string[] listEntries;
	}
}
