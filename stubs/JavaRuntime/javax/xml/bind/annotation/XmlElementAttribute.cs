// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlElement, the element a field or property is bound to; the name as a named
// argument or in IKVM's encoded form.

using System;

namespace javax.xml.bind.annotation
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public sealed class XmlElementAttribute : Attribute
	{
		// "##default" is Java's marker for a name taken from the class, field or property.
		public string name = "##default";

		public XmlElementAttribute()
		{
		}

		public XmlElementAttribute(object[] definition)
		{
			name = AnnotationValues.text(definition, "name") ?? name;
		}
	}
}
