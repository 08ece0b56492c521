// Replacement for the Java runtime (IKVM + JDK): java.lang.annotation.Annotation, the interface of every Java annotation.

namespace java.lang.annotation
{
	public interface Annotation
	{
	}
}
