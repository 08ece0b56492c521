// Replacement for the Java runtime (JDK): javax.imageio.metadata.IIOInvalidTreeException, thrown for a metadata tree that cannot be read.

namespace javax.imageio.metadata
{
	[global::System.Serializable]
	public class IIOInvalidTreeException : java.io.IOException
	{
		public IIOInvalidTreeException(string message, IIOMetadataNode offendingNode)
			: base(message)
		{
		}
	}
}
