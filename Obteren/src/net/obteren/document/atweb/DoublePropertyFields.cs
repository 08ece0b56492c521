/*
 * Pairs a nullable boxed Double value with a separate nullable Boolean set flag.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace net.obteren.document.atweb
{
	public class DoublePropertyFields : PropertyFields
	{
		public Double value;
		public Boolean set;
	}
}
