// Replacement for the Java runtime (JDK): java.awt.font.FontRenderContext, how a graphics measures text.

namespace java.awt.font
{
	public class FontRenderContext : java.lang.Object
	{
		private readonly bool fractionalMetrics;

		internal FontRenderContext(bool fractionalMetrics)
		{
			this.fractionalMetrics = fractionalMetrics;
		}

		// Without fractional metrics Java rounds each advance to whole units.
		internal float advance(java.awt.Font font, string text)
		{
			float advance = java.awt.TextSupport.advance(font, text);
			return fractionalMetrics ? advance : (float)global::System.Math.Round(advance);
		}
	}
}
