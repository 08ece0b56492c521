// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlType, the XML type name of a class (kept,
// not needed for reading or writing).

using System;

namespace javax.xml.bind.annotation
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class XmlTypeAttribute : Attribute
	{
		public string name = "##default";

		public XmlTypeAttribute()
		{
		}
	}
}
