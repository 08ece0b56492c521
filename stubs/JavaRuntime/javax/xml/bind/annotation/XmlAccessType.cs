// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlAccessType, which fields and properties of a
// class JAXB binds without an annotation. The constants are those of the IKVM enum __Enum, so that they can stand
// in attribute arguments.

namespace javax.xml.bind.annotation
{
	public sealed class XmlAccessType
	{
		public enum __Enum
		{
			PROPERTY,
			FIELD,
			PUBLIC_MEMBER,
			NONE
		}

		public const __Enum FIELD = __Enum.FIELD;

		private XmlAccessType()
		{
		}
	}
}
