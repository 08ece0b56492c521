// Replacement for the Java runtime (IKVM + JDK): ikvm.internal.CallerID, names the class that makes a reflective call.

namespace ikvm.@internal
{
	public abstract class CallerID
	{
		protected CallerID()
		{
		}
	}
}
