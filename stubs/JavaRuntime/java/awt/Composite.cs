// Replacement for the Java runtime (JDK): java.awt.Composite, how drawing is combined with what is already there.

namespace java.awt
{
	public interface Composite
	{
	}
}
