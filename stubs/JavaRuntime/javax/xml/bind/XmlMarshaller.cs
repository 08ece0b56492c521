// Replacement for the Java runtime (JDK): the javax.xml.bind.Marshaller a JAXBContext makes. It writes an object as
// its root element, its bound attributes and its bound elements in the order their classes declare them; a value
// an adapter turns into null is left out, as JAXB does.

using System.Text;

namespace javax.xml.bind
{
	internal sealed class XmlMarshaller : java.lang.Object, Marshaller
	{
		private readonly XmlBinding binding;

		internal XmlMarshaller(XmlBinding binding)
		{
			this.binding = binding;
		}

		public void marshal(object jaxbElement, java.io.Writer writer)
		{
			if (jaxbElement == null)
				throw new java.lang.IllegalArgumentException("jaxbElement is null");
			StringBuilder xml = new StringBuilder("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
			write(xml, XmlBinding.rootName(jaxbElement.GetType()), jaxbElement);
			writer.write(xml.ToString());
			writer.flush();
		}

		private static void write(StringBuilder xml, string name, object value)
		{
			if (XmlBinding.simple(value.GetType()))
			{
				xml.Append('<').Append(name).Append('>').Append(escape(XmlBinding.format(value))).Append("</").Append(name).Append('>');
				return;
			}
			XmlBinding.ClassBinding b = XmlBinding.of(value.GetType());
			xml.Append('<').Append(name);
			foreach (XmlBinding.Member a in b.attributes.Values)
			{
				string text = XmlBinding.format(a.get(value));
				if (text != null)
					xml.Append(' ').Append(a.name).Append("=\"").Append(escape(text)).Append('"');
			}
			int start = xml.Length;
			xml.Append('>');
			bool children = false;
			foreach (XmlBinding.Member e in b.elementOrder)
			{
				object v = e.get(value);
				if (v == null)
					continue;
				if (e.list)
				{
					for (java.util.Iterator it = ((java.util.List)v).iterator(); it.hasNext();)
						children |= child(xml, e, it.next());
				}
				else
					children |= child(xml, e, v);
			}
			if (children)
				xml.Append("</").Append(name).Append('>');
			else
				xml.Remove(start, xml.Length - start).Append("/>");
		}

		private static bool child(StringBuilder xml, XmlBinding.Member member, object v)
		{
			if (member.adapter != null)
				v = XmlBinding.adapterOf(member.adapter).marshal(v);
			if (v == null)
				return false;
			write(xml, member.name, v);
			return true;
		}

		private static string escape(string s)
		{
			return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
		}
	}
}
