// Replacement for the Java runtime (JDK): the javax.xml.bind.UnmarshallerHandler of the JAXB replacement. It builds
// the bound objects from element events: an element of a class's binding (javax.xml.bind.XmlBinding) becomes a new
// object (or a value), its attributes are set, unknown elements are skipped, and afterUnmarshal(Unmarshaller,
// parent) is called on each object when its element ends, as JAXB does.

using System.Collections.Generic;
using System.Text;

namespace javax.xml.bind
{
	/// <summary>
	/// Unlike JAXB, namespace URIs and prefix mappings are ignored, and elements and attributes are
	/// matched by local name alone.
	/// </summary>
	internal sealed class XmlUnmarshallerHandler : java.lang.Object, UnmarshallerHandler
	{
		private sealed class Frame
		{
			internal object target;
			internal XmlBinding.ClassBinding binding;
			internal XmlBinding.Member member;
			internal object owner;
			internal bool skip;
			internal StringBuilder text;
			internal readonly HashSet<XmlBinding.Member> listsStarted = new HashSet<XmlBinding.Member>();
		}

		private readonly XmlUnmarshaller unmarshaller;
		private readonly Stack<Frame> frames = new Stack<Frame>();
		private object result;
		private bool done;

		internal XmlUnmarshallerHandler(XmlUnmarshaller unmarshaller)
		{
			this.unmarshaller = unmarshaller;
		}

		public object getResult()
		{
			if (!done)
				throw new java.lang.IllegalStateException("the document has not been read to its end");
			return result;
		}

		private static string local(string qName)
		{
			int i = qName.IndexOf(':');
			return i >= 0 ? qName.Substring(i + 1) : qName;
		}

		internal void start(string name, List<string[]> attributes)
		{
			Frame frame = new Frame();
			if (frames.Count == 0)
			{
				frame.target = XmlBinding.create(unmarshaller.binding.rootFor(name));
			}
			else
			{
				Frame parent = frames.Peek();
				XmlBinding.Member member = null;
				if (parent.skip || parent.binding == null || !parent.binding.elements.TryGetValue(name, out member))
				{
					frame.skip = true;
					frames.Push(frame);
					return;
				}
				frame.member = member;
				frame.owner = parent.target;
				if (XmlBinding.simple(member.valueType))
					frame.text = new StringBuilder();
				else
					frame.target = XmlBinding.create(member.valueType);
			}
			if (frame.target != null)
			{
				frame.binding = XmlBinding.of(frame.target.GetType());
				foreach (string[] a in attributes)
				{
					if (a[0] == "xmlns" || a[0].StartsWith("xmlns:"))
						continue;
					if (frame.binding.attributes.TryGetValue(local(a[0]), out XmlBinding.Member attribute))
						attribute.set(frame.target, XmlBinding.convert(a[1], attribute.type));
				}
			}
			frames.Push(frame);
		}

		internal void text(string s)
		{
			if (frames.Count > 0 && frames.Peek().text != null)
				frames.Peek().text.Append(s);
		}

		internal void end()
		{
			Frame frame = frames.Pop();
			if (frame.skip)
				return;
			object value;
			if (frame.text != null)
				value = XmlBinding.convert(frame.text.ToString(), frame.member.valueType);
			else
			{
				XmlBinding.ClassBinding binding = frame.binding;
				// Only afterUnmarshal is called; a beforeUnmarshal(Unmarshaller, parent) method,
				// which JAXB also calls when the element starts, is not.
				if (binding.afterUnmarshal != null)
					binding.afterUnmarshal.Invoke(frame.target, new[] { unmarshaller, frame.owner });
				value = frame.target;
			}
			if (frame.member == null)
			{
				result = value;
				done = true;
				return;
			}
			if (frame.member.adapter != null)
				value = XmlBinding.adapterOf(frame.member.adapter).unmarshal(value);
			if (frame.member.list)
			{
				Frame owner = frames.Peek();
				// A list is emptied before its first item is read, as JAXB does.
				if (owner.listsStarted.Add(frame.member))
					frame.member.clear(frame.owner);
				frame.member.add(frame.owner, value);
			}
			else
				frame.member.set(frame.owner, value);
		}

		public void startDocument()
		{
			frames.Clear();
			result = null;
			done = false;
		}

		public void endDocument()
		{
		}

		public void startPrefixMapping(string prefix, string uri)
		{
		}

		public void endPrefixMapping(string prefix)
		{
		}

		public void startElement(string uri, string localName, string qName, org.xml.sax.Attributes atts)
		{
			List<string[]> attributes = new List<string[]>();
			for (int i = 0; i < atts.getLength(); i++)
				attributes.Add(new[] { atts.getQName(i), atts.getValue(i) });
			start(local(string.IsNullOrEmpty(localName) ? qName : localName), attributes);
		}

		public void endElement(string uri, string localName, string qName)
		{
			end();
		}

		public void characters(char[] ch, int start, int length)
		{
			text(new string(ch, start, length));
		}

		public void processingInstruction(string target, string data)
		{
		}
	}
}
