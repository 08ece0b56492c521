// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.HideFromJavaFlags, what a HideFromJava member is hidden from.

namespace IKVM.Attributes
{
	[System.Flags]
	public enum HideFromJavaFlags
	{
		Code = 1,
		Reflection = 2,
		StackWalk = 4,
		StackTrace = 8
	}
}
