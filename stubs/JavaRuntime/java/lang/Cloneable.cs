// Replacement for the Java runtime (IKVM + JDK): java.lang.Cloneable, the IKVM ghost marker interface (arrays are cloneable too).

namespace java.lang
{
	public struct Cloneable
	{

		public interface __Interface
		{
		}
	}
}
