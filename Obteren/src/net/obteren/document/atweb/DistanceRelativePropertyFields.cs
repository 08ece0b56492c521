/*
 * Abstract BytePropertyFields subclass that declares nothing and inherits the Byte value and set
 * flag.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

namespace net.obteren.document.atweb
{
	public abstract class DistanceRelativePropertyFields : BytePropertyFields
	{
	}
}
