// Replacement for the Java runtime (JDK): java.awt.font.GlyphVector, laid-out glyphs (only passed on by the converted code; nothing here makes one).

namespace java.awt.font
{
	public abstract class GlyphVector : java.lang.Object
	{
	}
}
