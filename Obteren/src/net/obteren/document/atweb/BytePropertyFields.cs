/*
 * Pairs a nullable boxed Byte value with a nullable Boolean set flag; the two subclasses shown
 * here inherit both.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class BytePropertyFields : PropertyFields
	{
		public Byte value;
		public Boolean set;
	}
}
