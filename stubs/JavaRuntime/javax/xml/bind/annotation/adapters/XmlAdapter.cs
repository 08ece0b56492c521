// Replacement for the Java runtime (JDK): javax.xml.bind.annotation.adapters.XmlAdapter, which turns a bound value
// into the value written and back (the generic types erased, as IKVM has them).

namespace javax.xml.bind.annotation.adapters
{
	public abstract class XmlAdapter : java.lang.Object
	{
		protected XmlAdapter()
		{
		}

		public abstract object unmarshal(object v);

		public abstract object marshal(object v);
	}
}
