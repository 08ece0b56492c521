/*
 * Wraps a System.Xml element so callers can read and change its attributes, namespace
 * declarations, child elements, text and CDATA through Java-style collections. Every member casts
 * the wrapped node to XmlElement and builds new nodes through its owner document. A node from
 * elsewhere is first detached from its parent and then deep-imported. Methods that add children
 * return a new wrapper around the added node, while attribute setters return this for chaining.
 * Namespace lookups check the element itself and then climb through its ancestors, and the nearest
 * declaration wins.
 */
using java.io;
using java.lang;
using java.text;
using java.util;
using net.obteren.util;
using org.w3c.dom;
using System.Xml;
using System.Xml.XPath;
using Exception = java.lang.Exception;
using CharSequence = java.lang.CharSequence;
using StringBuilder = java.lang.StringBuilder;

namespace net.obteren.env.xml
{
	/// <summary>
	/// Wraps an XmlElement held in xmlNode; every member casts xmlNode to XmlElement, so the wrapped node
	/// must be an element.
	/// </summary>
	public class TinyElement : TinyNode
	{
		internal TinyElement(XmlElement element) : base(element)
		{


		}

		public TinyElement(TinyElement te) : base(te)
		{


		}

		/// <summary>
		/// Returns null for a missing attribute, where GetAttribute alone would give an empty
		/// string, so callers can tell a missing attribute from an empty one.
		/// </summary>
		public virtual string getAttribute(string str)
		{
			XmlElement element = (XmlElement)xmlNode;
			if (!element.HasAttribute(str))
			{
				return null;
			}
			return element.GetAttribute(str);
		}

		public virtual string getXmlString()
		{
			return xmlNode.OuterXml;
		}

		public virtual bool containsAttribute(string str)
		{
			return ((XmlElement)xmlNode).HasAttribute(str);
		}

		public virtual TinyElement addAttribute(string str1, string str2)
		{
			TRAP.trap(String.instancehelper_contains(str1, CharSequence.Cast(":")));
			((XmlElement)xmlNode).SetAttribute(str1, str2);
			return this;
		}

		public virtual TinyElement addElement(Map m, string str)
		{
			// The part of str before the separator found by indexOf is the key into m, which maps
			// prefixes to namespace URIs. CreateElement then gets the full qualified name with
			// that URI.
			string uri = (string)m.get(String.instancehelper_substring(str, 0, String.instancehelper_indexOf(str, 58)));
			XmlElement element = ((XmlElement)xmlNode).OwnerDocument.CreateElement(str, uri);
			XmlNode added = ((XmlElement)xmlNode).AppendChild(element);
			return new TinyElement((XmlElement)added);
		}

		public virtual TinyElement addAttribute(Map m, string str1, string str2)
		{
			string uri = (string)m.get(String.instancehelper_substring(str1, 0, String.instancehelper_indexOf(str1, 58)));
			((XmlElement)xmlNode).SetAttribute(stripPrefix(str1), uri, str2);
			return this;
		}

		public virtual bool containsAttribute(string str1, string str2)
		{
			// str2 is a namespace URI, not a prefix. The attribute is matched by the local part of
			// str1 within that namespace.
			return ((XmlElement)xmlNode).HasAttribute(stripPrefix(str1), str2);
		}

		public virtual string getAttribute(string str1, string str2)
		{
			XmlElement element = (XmlElement)xmlNode;
			if (!element.HasAttribute(stripPrefix(str1), str2))
			{
				return null;
			}
			return element.GetAttribute(stripPrefix(str1), str2);
		}

		public virtual TinyElement duplicate()
		{
			// CloneNode(true) copies the whole subtree. The copy has no parent until it is
			// inserted somewhere.
			XmlNode copy = xmlNode.CloneNode(true);
			return new TinyElement((XmlElement)copy);
		}

		public virtual TinyElement insertAfterElement(TinyElement te1, TinyElement te2)
		{
			// Places te2's node directly after te1's node under this element, so te1 must already
			// be a child here. te2 is returned as passed, not rewrapped.
			xmlNode.InsertAfter(te2.xmlNode, te1.xmlNode);
			return te2;
		}

		public virtual TinyElement insertElement(int i, string str1, string str2)
		{
			// Note the argument order: str1 is the namespace URI and str2 is the qualified name.
			XmlElement element = ((XmlElement)xmlNode).OwnerDocument.CreateElement(str2, str1);
			// Index 0 prepends, and any other i inserts after child i - 1. For example, i = 2
			// places the element after the second child, making it the third. ChildNodes counts
			// text and CDATA nodes too, so i is a position among all child nodes.
			if (i == 0)
			{
				((XmlElement)xmlNode).PrependChild(element);
			}
			else
			{
				XmlNode previous = ((XmlElement)xmlNode).ChildNodes[i - 1];
				((XmlElement)xmlNode).InsertAfter(element, previous);
			}
			return new TinyElement(element);
		}

		public virtual TinyElement insertBeforeElement(TinyElement te, string str1, string str2)
		{
			TRAP.trap();
			XmlElement element = ((XmlElement)xmlNode).OwnerDocument.CreateElement(str2, str1);
			xmlNode.InsertBefore(element, te.xmlNode);
			return new TinyElement(element);
		}

		public virtual TinyElement addElement(string str1, string str2)
		{
			XmlElement element = ((XmlElement)xmlNode).OwnerDocument.CreateElement(str2, str1);
			XmlNode added = ((XmlElement)xmlNode).AppendChild(element);
			return new TinyElement((XmlElement)added);
		}

		public virtual void removeAttribute(string str)
		{
			((XmlElement)xmlNode).RemoveAttribute(str);
		}

		public virtual void addCDATA(string str)
		{
			XmlCDataSection cdata = ((XmlElement)xmlNode).OwnerDocument.CreateCDataSection(str);
			((XmlElement)xmlNode).AppendChild(cdata);
		}

		public virtual TinyElement addAttribute(string str1, string str2, string str3)
		{
			((XmlElement)xmlNode).SetAttribute(stripPrefix(str1), str2, str3);
			return this;
		}

		public virtual TinyElement insertElement(int i, TinyElement te)
		{
			return insertElementFromOtherDoc(i, te);
		}

		public virtual TinyElement insertElementFromOtherDoc(int i, TinyElement te)
		{
			XmlElement element = (XmlElement)te.xmlNode;
			// te's node leaves its current parent first, and then ImportNode deep-copies it into
			// this document. The copy is inserted and returned, and te keeps wrapping the detached
			// original.
			if (element.ParentNode != null)
			{
				element.ParentNode.RemoveChild((XmlElement)te.xmlNode);
			}
			element = (XmlElement)((XmlElement)xmlNode).OwnerDocument.ImportNode(element, true);
			if (i == 0)
			{
				TRAP.trap();
				((XmlElement)xmlNode).PrependChild(element);
			}
			else
			{
				XmlNode previous = ((XmlElement)xmlNode).ChildNodes[i - 1];
				((XmlElement)xmlNode).InsertAfter(element, previous);
			}
			return new TinyElement(element);
		}

		/// <summary>
		/// Uses the same detach-then-import steps as insertElementFromOtherDoc, but appends the
		/// copy as the last child.
		/// </summary>
		public virtual TinyElement addElement(TinyElement te)
		{
			XmlElement element = (XmlElement)te.xmlNode;
			if (element.ParentNode != null)
			{
				element.ParentNode.RemoveChild((XmlElement)te.xmlNode);
			}
			XmlNode imported = xmlNode.OwnerDocument.ImportNode(element, true);
			XmlNode added = ((XmlElement)xmlNode).AppendChild(imported);
			return new TinyElement((XmlElement)added);
		}

		public virtual void removeAttribute(string str1, string str2)
		{
			((XmlElement)xmlNode).RemoveAttribute(stripPrefix(str1), str2);
		}

		public static TinyElement fromTagName(string str1, string str2, string str3)
		{
			// Builds the text of an empty element with one attribute and parses it as a new
			// document, then returns its root. For example, ("p:sp", "xmlns:p", u) yields <p:sp
			// xmlns:p="u"/>.
			return TinyDocument.loadFromUtf8String(new StringBuilder().append("<").append(str1).append(" ").append(str2).append("=\"").append(str3).append("\"/>").toString()).getRootElement();
		}

		public virtual TinyElement addElement(string str)
		{
			// Only the name is passed, so the element gets no namespace URI even if str has a
			// prefix.
			XmlElement element = ((XmlElement)xmlNode).OwnerDocument.CreateElement(str);
			XmlNode added = ((XmlElement)xmlNode).AppendChild(element);
			return new TinyElement((XmlElement)added);
		}

		public virtual Map getAllNamespaces()
		{
			HashMap namespaces = new HashMap();
			TRAP.trap();
			// Walks from this element up through each ancestor and collects only the namespaces
			// each node declares locally. A prefix already collected is not replaced, so if this
			// element maps a to u1 and its parent maps a to u2, the result holds a to u1.
			XmlNode node = xmlNode;
			while (true)
			{
				if (node == null)
				{
					break;
				}
				XPathNavigator navigator = node.CreateNavigator();
				XmlNamespaceScope scope = XmlNamespaceScope.Local;
				System.Collections.IDictionary dictionary = (System.Collections.IDictionary) navigator.GetNamespacesInScope(scope);
				System.Collections.IDictionaryEnumerator enumerator = dictionary.GetEnumerator();
				while (true)
				{
					if (!enumerator.MoveNext())
					{
						break;
					}
					if (!namespaces.containsKey(enumerator.Key))
					{
						namespaces.put((string)enumerator.Key, (string)enumerator.Value);
					}
				}
				node = node.ParentNode;
			}
			TRAP.trap();
			return namespaces;
		}

		public virtual Map getDeclaredNamespaces()
		{
			HashMap namespaces = new HashMap();
			TRAP.trap();
			// Reads only this element's own xmlns:prefix attributes, keyed by prefix. The default
			// xmlns attribute has no prefix and is left out.
			XmlAttributeCollection attributes = ((XmlElement)xmlNode).Attributes;
			for (int i = 0; i < attributes.Count; i++)
			{
				XmlAttribute attribute = attributes[i];
				if (string.Equals(attribute.Prefix, "xmlns"))
				{
					namespaces.put(attribute.LocalName, attribute.Value);
				}
			}
			TRAP.trap();
			return namespaces;
		}

		public virtual string getQualifiedName()
		{
			return ((XmlElement)xmlNode).Name;
		}

		public virtual string getNamespace(string str)
		{
			// The lookup order is this element's own prefix, then an xmlns:str attribute here,
			// then every namespace in scope up to the root. It returns null if str is declared
			// nowhere.
			if (String.instancehelper_equals(str, ((XmlElement)xmlNode).Prefix))
			{
				return ((XmlElement)xmlNode).NamespaceURI;
			}
			string attributeName = new StringBuilder().append("xmlns:").append(str).toString();
			if (((XmlElement)xmlNode).HasAttribute(attributeName))
			{
				return ((XmlElement)xmlNode).GetAttribute(attributeName);
			}
			TRAP.trap();
			Map namespaces = getAllNamespaces();
			Iterator iterator = namespaces.entrySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Map.Entry entry = (Map.Entry)iterator.next();
				if (String.instancehelper_equals((string)entry.getKey(), str))
				{
					TRAP.trap();
					return (string)entry.getValue();
				}
			}
			TRAP.trap();
			return null;
		}

		public virtual TinyAttributeCollection getAttributes()
		{
			TinyAttributeCollection collection = new TinyAttributeCollection();
			XmlAttributeCollection attributes = ((XmlElement)xmlNode).Attributes;
			for (int i = 0; i < attributes.Count; i++)
			{
				XmlAttribute attribute = attributes[i];
				if (!string.Equals(attribute.Prefix, "xmlns") && !string.Equals(attribute.Name, "xmlns"))
				{
					collection.add(attribute.NamespaceURI, attribute.Prefix, attribute.LocalName, attribute.Value);
				}
			}
			return collection;
		}

		public virtual TinyAttribute[] getAllAttributes()
		{
			ArrayList list = new ArrayList();
			XmlAttributeCollection attributes = ((XmlElement)xmlNode).Attributes;
			for (int i = 0; i < attributes.Count; i++)
			{
				XmlAttribute attribute = attributes[i];
				// Unlike getAttributes, the prefix is resolved from the attribute's namespace URI
				// in scope rather than read from the attribute as written.
				string prefix = attribute.GetPrefixOfNamespace(attribute.NamespaceURI);
				string localName = attribute.LocalName;
				if (!String.instancehelper_equals("xmlns", prefix) && !String.instancehelper_equals("xmlns", localName))
				{
					list.add(new TinyAttribute(attribute.NamespaceURI, prefix, localName, attribute.Value));
				}
			}
			return (TinyAttribute[])list.toArray(new TinyAttribute[list.size()]);
		}

		public virtual TinyElement insertBeforeElement(TinyElement te1, TinyElement te2)
		{
			TRAP.trap();
			xmlNode.InsertBefore(te2.xmlNode, te1.xmlNode);
			return te2;
		}

		public virtual bool containsNamespace(string str)
		{
			// Checks only this element's own declarations, unlike getNamespace, which climbs the
			// tree.
			return ((XmlElement)xmlNode).HasAttribute(new StringBuilder().append("xmlns:").append(str).toString());
		}

		public virtual TinyElement addNamespace(string str1, string str2)
		{
			AssertException._assert(!String.instancehelper_contains(str1, CharSequence.Cast(":")));
			((XmlElement)xmlNode).SetAttribute(new StringBuilder().append("xmlns:").append(str1).toString(), str2);
			return this;
		}

		public virtual bool hasNamespace()
		{
			return !StringUtils.isNullOrEmpty(((XmlElement)xmlNode).NamespaceURI);
		}

		public virtual string getURI()
		{
			return ((XmlElement)xmlNode).NamespaceURI;
		}

		public virtual void addText(string str)
		{
			// Appended as a new last child, so repeated calls leave separate adjacent text nodes.
			XmlText text = ((XmlElement)xmlNode).OwnerDocument.CreateTextNode(str);
			((XmlElement)xmlNode).AppendChild(text);
		}

		public override string toString()
		{
			return getXmlString();
		}
	}
}
