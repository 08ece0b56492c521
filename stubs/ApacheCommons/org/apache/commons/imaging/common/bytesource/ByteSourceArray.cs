// Replacement for Apache Commons Imaging: org.apache.commons.imaging.common.bytesource.ByteSourceArray, image bytes held
// in memory.

namespace org.apache.commons.imaging.common.bytesource
{
	public class ByteSourceArray : java.lang.Object
	{
		private readonly byte[] bytes;

		public ByteSourceArray(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public virtual byte[] getAll()
		{
			return bytes;
		}
	}
}
