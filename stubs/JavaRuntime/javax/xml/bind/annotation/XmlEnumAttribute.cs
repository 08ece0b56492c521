// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlEnum, a Java enum bound by its constants.

using System;

namespace javax.xml.bind.annotation
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class XmlEnumAttribute : Attribute
	{
		public XmlEnumAttribute()
		{
		}
	}
}
