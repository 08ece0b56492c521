/*
 * Abstract position subclass that adds nullable width and rightEdge integers.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public abstract class ElementDisplayFields : ElementPositionFields
	{
		public Integer width;
		public Integer rightEdge;
	}
}
