/*
 * A receiver that overrides only characters, appending each text chunk to a buffer supplied by its
 * creator, who then reads the joined text from that buffer.
 */
using com.weldelia.ee.validate;
using net.sf.saxon.s9api;
using net.sf.saxon.tree.util;

namespace com.weldelia.ee.stream.feed
{
	public class StringValueGatherer : AbstractReceiver
	{
		private FastStringBuffer buffer;

		public StringValueGatherer(FastStringBuffer buffer)
		{
			this.buffer = buffer;
		}

		public override void characters(java.lang.CharSequence chars, Location locationId, int properties)
		{
			buffer.cat(chars);
		}
	}
}
