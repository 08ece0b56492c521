// Replacement for the Java runtime (IKVM + JDK): IKVM.Attributes.Modifiers, the Java access and property flags of a converted member.

namespace IKVM.Attributes
{
	[System.Flags]
	public enum Modifiers : ushort
	{
		Public = 0x0001,
		Private = 0x0002,
		Protected = 0x0004,
		Static = 0x0008,
		Final = 0x0010,
		Super = 0x0020,
		Volatile = 0x0040,
		Bridge = 0x0040,
		Abstract = 0x0400,
		Synthetic = 0x1000,
		Enum = 0x4000
	}
}
