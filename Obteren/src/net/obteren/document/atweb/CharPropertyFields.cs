/*
 * Pairs a nullable boxed Character value with a separate nullable Boolean set flag.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class CharPropertyFields : PropertyFields
	{
		public Character value;
		public Boolean set;
	}
}
