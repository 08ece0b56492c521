// Replacement for the Java runtime (JDK): java.util.stream.LongStream.

namespace java.util.stream
{
	public interface LongStream
	{
		Stream boxed();
	}
}
