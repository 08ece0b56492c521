/*
 * Describes one border: colour, frame and shadow flags, numeric space, width and type, and a
 * string value.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class BorderFields : Object
	{
		public ColorProperty color;
		public Boolean frame;
		public Boolean shadow;
		public Integer space;
		public Integer width;
		public Integer type;
		public string val;
	}
}
