// Replacement for the Java runtime (JDK): java.awt.geom.GeneralPath, the legacy name of a float path.

namespace java.awt.geom
{
	[global::System.Serializable]
	public sealed class GeneralPath : Path2D.Float
	{
		public GeneralPath()
		{
		}
	}
}
