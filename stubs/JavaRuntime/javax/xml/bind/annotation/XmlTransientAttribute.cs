// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.XmlTransient, a field or property that JAXB
// leaves out.

using System;

namespace javax.xml.bind.annotation
{
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class XmlTransientAttribute : Attribute
	{
		public XmlTransientAttribute()
		{
		}

		public XmlTransientAttribute(object[] definition)
		{
		}
	}
}
