/*
 * Pairs a nullable boxed Boolean value with a separate nullable Boolean set flag.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class BoolPropertyFields : PropertyFields
	{
		public Boolean value;
		public Boolean set;
	}
}
