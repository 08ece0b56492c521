// Replacement for the Java runtime (JDK): javax.imageio.metadata.IIOMetadataNode, a node of an image metadata tree.

using global::System.Collections.Generic;

namespace javax.imageio.metadata
{
	/// <summary>
	/// Unlike Java's IIOMetadataNode, this is not a DOM Element: it keeps only a name, attributes
	/// and children.
	/// </summary>
	public class IIOMetadataNode : java.lang.Object
	{
		private readonly string nodeName;
		internal readonly Dictionary<string, string> attributes = new Dictionary<string, string>();
		internal readonly List<IIOMetadataNode> children = new List<IIOMetadataNode>();

		public IIOMetadataNode(string nodeName)
		{
			this.nodeName = nodeName;
		}

		internal string getNodeName()
		{
			return nodeName;
		}

		public virtual void setAttribute(string name, string value)
		{
			attributes[name] = value;
		}

		public virtual IIOMetadataNode appendChild(IIOMetadataNode newChild)
		{
			if (newChild == null)
			{
				throw new java.lang.IllegalArgumentException("newChild == null!");
			}
			children.Add(newChild);
			return newChild;
		}
	}
}
