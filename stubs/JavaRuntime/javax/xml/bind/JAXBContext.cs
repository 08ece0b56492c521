// Replacement for the Java runtime (JDK): javax.xml.bind.JAXBContext, the classes that XML is bound to, handing on
// to reflection over their JAXB annotations (javax.xml.bind.annotation).

namespace javax.xml.bind
{
	public class JAXBContext : java.lang.Object
	{
		internal readonly XmlBinding binding;

		private JAXBContext(java.lang.Class[] classes)
		{
			global::System.Type[] types = new global::System.Type[classes.Length];
			for (int i = 0; i < classes.Length; i++)
				types[i] = classes[i];
			binding = new XmlBinding(types);
		}

		public static JAXBContext newInstance(params java.lang.Class[] classesToBeBound)
		{
			return new JAXBContext(classesToBeBound);
		}

		public virtual Unmarshaller createUnmarshaller()
		{
			return new XmlUnmarshaller(binding);
		}

		public virtual Marshaller createMarshaller()
		{
			return new XmlMarshaller(binding);
		}
	}
}
