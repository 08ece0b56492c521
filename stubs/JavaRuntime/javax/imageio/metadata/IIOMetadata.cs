// Replacement for the Java runtime (JDK): javax.imageio.metadata.IIOMetadata, an image's metadata in the standard format; the pixel sizes merged into it give the resolution an image is written with.

namespace javax.imageio.metadata
{
	public abstract class IIOMetadata : java.lang.Object
	{
		public const string standardMetadataFormatName = "javax_imageio_1.0";

		// Millimetres a pixel covers across and down, or 0 when not set.
		internal double horizontalPixelSize;
		internal double verticalPixelSize;

		// Takes in the Dimension node of the standard format (HorizontalPixelSize, VerticalPixelSize).
		public virtual void mergeTree(string formatName, IIOMetadataNode root)
		{
			if (formatName != standardMetadataFormatName)
			{
				throw new java.lang.IllegalArgumentException("Not a recognized format!");
			}
			if (root == null)
			{
				throw new java.lang.IllegalArgumentException("root == null!");
			}
			if (root.getNodeName() != standardMetadataFormatName)
			{
				throw new IIOInvalidTreeException("Root must be " + standardMetadataFormatName, root);
			}
			foreach (IIOMetadataNode node in root.children)
			{
				if (node.getNodeName() != "Dimension")
				{
					continue;
				}
				foreach (IIOMetadataNode child in node.children)
				{
					string value;
					if (!child.attributes.TryGetValue("value", out value))
					{
						throw new IIOInvalidTreeException("Missing value attribute", child);
					}
					double size = java.lang.Double.parseDouble(value);
					if (child.getNodeName() == "HorizontalPixelSize")
					{
						horizontalPixelSize = size;
					}
					else if (child.getNodeName() == "VerticalPixelSize")
					{
						verticalPixelSize = size;
					}
				}
			}
		}
	}
}
