// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlRootElement, the root element a class is read from and written as; the name as a named
// argument or in IKVM's encoded form.

using System;

namespace javax.xml.bind.annotation
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class XmlRootElementAttribute : Attribute
	{
		// "##default" is Java's marker for a name taken from the class, field or property.
		public string name = "##default";

		public XmlRootElementAttribute()
		{
		}

		public XmlRootElementAttribute(object[] definition)
		{
			name = AnnotationValues.text(definition, "name") ?? name;
		}
	}
}
