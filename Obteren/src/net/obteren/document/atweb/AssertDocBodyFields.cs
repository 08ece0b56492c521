/*
 * Empty field holder that derives directly from the Java root Object type.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class AssertDocBodyFields : Object
	{
	}
}
