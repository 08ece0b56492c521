// Replacement for the Java runtime (JDK): java.awt.FontMetrics, the measures of a font's text.

namespace java.awt
{
	[global::System.Serializable]
	public abstract class FontMetrics : java.lang.Object
	{
		protected Font font;

		protected FontMetrics(Font font)
		{
			this.font = font;
		}

		public virtual Font getFont()
		{
			return font;
		}

		public virtual int stringWidth(string str)
		{
			return (int)global::System.Math.Round(TextSupport.advance(font, str));
		}
	}
}
