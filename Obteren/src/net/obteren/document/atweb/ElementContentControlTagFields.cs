/*
 * Adds a BaseTag reference from net.obteren.tags to the content control base fields.
 */
using System.Runtime.CompilerServices;
using net.obteren.tags;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public class ElementContentControlTagFields : ElementContentControlBaseFields
	{
		public BaseTag tag;
	}
}
