/*
 * Holds a Border for each side, plus horizontal, vertical and between borders; any of them may be
 * null.
 */
using java.lang;

namespace net.obteren.document.atweb
{
	public class BorderPropertyFields : Object
	{
		public Border top;
		public Border left;
		public Border bottom;
		public Border right;
		public Border horizontal;
		public Border vertical;
		public Border between;
	}
}
