/*
 * Form field data on top of the field data: an enabled flag, a name, the ffData string, and an
 * isPsuedoText flag.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class ElementFieldFormFields : ElementFieldFields
	{
		public Boolean enabled;
		public string name;
		public string ffData;
		public Boolean isPsuedoText;
	}
}
