/*
 * End marker that keeps a reference to an ElementField, like the other end markers that link back
 * to their element.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class ElementFieldEndFields : ElementPsuedoEndFields
	{
		public net.obteren.document.element.field.ElementField field;
	}
}
