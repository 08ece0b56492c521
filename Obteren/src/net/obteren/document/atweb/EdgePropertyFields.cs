/*
 * Four nullable integers, one for each edge: left, top, right and bottom.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class EdgePropertyFields : Object
	{
		public Integer left;
		public Integer top;
		public Integer right;
		public Integer bottom;
	}
}
