// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.adapters.XmlJavaTypeAdapter, the adapter
// (javax.xml.bind.annotation.adapters.XmlAdapter) a class or field is read and written through.

using System;

namespace javax.xml.bind.annotation.adapters
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public sealed class XmlJavaTypeAdapterAttribute : Attribute
	{
		internal readonly Type adapter;

		public XmlJavaTypeAdapterAttribute(Type value)
		{
			adapter = value;
		}
	}
}
