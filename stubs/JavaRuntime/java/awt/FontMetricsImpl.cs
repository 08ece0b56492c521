// Replacement for the Java runtime (JDK): the font metrics that the graphics hand out (in the JDK, sun.font.FontDesignMetrics).

namespace java.awt
{
	[global::System.Serializable]
	internal sealed class FontMetricsImpl : FontMetrics
	{
		internal FontMetricsImpl(Font font)
			: base(font)
		{
		}
	}
}
