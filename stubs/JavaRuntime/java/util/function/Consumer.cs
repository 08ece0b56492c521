// Replacement for the Java runtime (IKVM + JDK): java.util.function.Consumer (the core's minimal shape; slice B, java.util.function, owns it).

namespace java.util.function
{
	public interface Consumer
	{
		void accept(object t);
	}
}
