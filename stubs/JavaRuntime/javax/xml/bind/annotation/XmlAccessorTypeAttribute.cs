// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlAccessorType, the access type of a class
// (javax.xml.bind.annotation.XmlAccessType); as an argument, a named argument or in IKVM's encoded form.

using System;

namespace javax.xml.bind.annotation
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class XmlAccessorTypeAttribute : Attribute
	{
		public XmlAccessType.__Enum value = XmlAccessType.__Enum.PUBLIC_MEMBER;

		public XmlAccessorTypeAttribute()
		{
		}

		public XmlAccessorTypeAttribute(XmlAccessType.__Enum value)
		{
			this.value = value;
		}

		public XmlAccessorTypeAttribute(object[] definition)
		{
			string name = AnnotationValues.enumName(definition, "value");
			if (name != null)
				value = (XmlAccessType.__Enum)Enum.Parse(typeof(XmlAccessType.__Enum), name);
		}
	}
}
