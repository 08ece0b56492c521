/*
 * Wraps an XML element as a tag name, optional text, an ordered list of child elements and an
 * attribute list, and converts it to and from the Tiny document model. Trees come in through
 * FromXMLString, which parses a string and hands the root to FromTinyElem, which walks the Tiny
 * tree recursively. Trees go out through toString, which serializes recursively, or through
 * toTiny, which adds three namespace declarations and re-parses. Between these, children are
 * queried, reordered and removed in place, and descendants are found by the nested Iterator in
 * depth-first pre-order.
 */
using ikvm.@internal;
using ikvm.lang;
using java.io;
using java.lang;
using java.util;
using java.util.function;

using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format;

using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace net.obteren.util.xml
{
	[Implements(new string[] { "java.io.Serializable" })]
	[System.Serializable]
	public class XmlElement : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		// Declarations for the prefixes a, r and p, spliced into the root tag by toTiny so that
		// prefixed tag and attribute names resolve when re-parsed.
		private static string namespaces = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";

		private string tagName;

		private string text;

		// Elements in document order; index positions from getFirstChildIndex refer to this list.
		[Signature("Ljava/util/ArrayList<Lnet/obteren/util/xml/XmlElement;>;")]
		private ArrayList children;

		// Can be null after either copy constructor if the source had none, so addAttribute
		// creates it on demand.
		private XmlAttributeList attributes;

		[LineNumberTable(new byte[]
		{
			159,
			170,
			104,
			103,
			107,
			107
		})]
		public XmlElement(string tag)
		{
			this.tagName = tag;
			this.children = new ArrayList();
			this.attributes = new XmlAttributeList();
		}

		[LineNumberTable(new byte[]
		{
			161,
			68,
			99,
			130,
			100,
			130,
			104,
			130,
			167,
			115,
			162,
			115,
			162,
			120,
			162,
			108,
			140,
			112,
			108,
			109,
			106,
			162
		})]
		public override bool equals(object o)
		{
			// Compares tag name, attribute list and children pairwise in order, recursing through
			// each child's equals; the size check first lets the loop end both iterators together.
			bool result;
			if (o == null)
			{
				result = false;
			}
			else
			{
				if (o == this)
				{
					result = true;
				}
				else
				{
					if (!(o is XmlElement))
					{
						result = false;
					}
					else
					{
						XmlElement xmlElement = (XmlElement)o;
						if (!java.lang.String.instancehelper_equals(this.tagName, xmlElement.tagName))
						{
							result = false;
						}
						else
						{
							if (!this.attributes.equals(xmlElement.attributes))
							{
								result = false;
							}
							else
							{
								if (this.children.size() != xmlElement.children.size())
								{
									result = false;
								}
								else
								{
									ListIterator ownChildren = this.children.listIterator();
									ListIterator otherChildren = xmlElement.children.listIterator();
									XmlElement ownChild;
									XmlElement otherChild;
									while (ownChildren.hasNext() && otherChildren.hasNext())
									{
										ownChild = (XmlElement)ownChildren.next();
										otherChild = (XmlElement)otherChildren.next();
										if (!ownChild.equals(otherChild))
										{
											return false;
										}
									}
									result = true;
								}
							}
						}
					}
				}
			}
			return result;
		}

		public virtual string getTagName()
		{
			return this.tagName;
		}

		[LineNumberTable(new byte[]
		{
			117,
			99,
			109
		})]
		public virtual void addChild(XmlElement child)
		{
			if (child != null)
			{
				this.children.add(child);
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			233,
			107,
			57,
			134
		})]
		public virtual void addAttributes(OfficeMLParserBase.OfficeMLAttributes attrs)
		{
			// Copies each parsed attribute by index as qualified name and value, so prefixed names
			// keep their prefix.
			for (int i = 0; i < attrs.getCount(); i++)
			{
				this.addAttribute(new XmlAttribute(attrs.getQName(i), attrs.getValue(i)));
			}
		}

		[LineNumberTable(new byte[]
		{
			61,
			103,
			108,
			127,
			25,
			103
		})]
		public virtual TinyElement toTiny()
		{
			// Inserts the namespace declarations just before the first '>' of the serialized text,
			// which closes the root start tag; for example "<p:sp>\n..." becomes "<p:sp
			// xmlns:a=... >\n...". toString always emits a '>', so tagEnd is never negative.
			string xml = this.toString();
			int tagEnd = java.lang.String.instancehelper_indexOf(xml, ">");
			xml = new StringBuilder().append(java.lang.String.instancehelper_substring(xml, 0, tagEnd)).append(" ").append(XmlElement.namespaces).append(java.lang.String.instancehelper_substring(xml, tagEnd)).toString();
			// The result is a separate Tiny tree; later changes to this element don't reach it.
			TinyDocument tinyDocument = TinyDocument.loadFromUtf8String(xml);
			return tinyDocument.getRootElement();
		}

		[LineNumberTable(366)]
		public virtual XmlAttribute getAttribute(string name)
		{
			return this.attributes.getAttribute(name);
		}

		[LineNumberTable(new byte[]
		{
			160,
			226,
			104,
			139,
			110
		})]
		public virtual void addAttribute(XmlAttribute toAdd)
		{
			// Guards against the null list the copy constructors can leave behind.
			if (this.attributes == null)
			{
				this.attributes = new XmlAttributeList();
			}
			this.attributes.addAttribute(toAdd);
		}

		[Signature("()Ljava/util/ArrayList<Lnet/obteren/util/xml/XmlElement;>;")]
		public virtual ArrayList getChildren()
		{
			// Returns the live list, so callers' changes alter this element's children.
			return this.children;
		}

		[LineNumberTable(new byte[]
		{
			159,
			132,
			130,
			104,
			108,
			140,
			104,
			107,
			127,
			1,
			149,
			124
		})]
		private XmlElement(XmlElement src, bool deep)
		{
			// Each child is copied through this same constructor, so the whole subtree is new
			// while tag and text strings are shared.
			this.tagName = src.tagName;
			this.text = src.text;
			if (src.children != null)
			{
				this.children = new ArrayList();
				java.util.Iterator iterator = src.children.iterator();
				while (iterator.hasNext())
				{
					XmlElement child = (XmlElement)iterator.next();
					this.children.add(new XmlElement(child, deep));
				}
			}
			else
			{
				this.children = null;
			}
			// The attribute list goes through XmlAttributeList's copy constructor instead of being
			// shared.
			this.attributes = ((src.attributes != null) ? new XmlAttributeList(src.attributes) : null);
		}

		[LineNumberTable(new byte[]
		{
			32,
			140,
			116,
			108,
			119,
			130,
			124,
			108,
			101,
			103,
			123,
			127,
			7,
			120,
			133,
			116,
			109,
			109,
			194
		})]
		public static XmlElement FromTinyElem(TinyElement rootElem)
		{
			// Builds the element from the Tiny element's qualified name, then adds its attributes,
			// then its namespace declarations, then recurses into its children in order.
			XmlElement xmlElement = new XmlElement(rootElem.getQualifiedName());
			java.util.Iterator iterator = rootElem.getAttributes().getIterator();
			while (iterator.hasNext())
			{
				TinyAttribute tinyAttribute = (TinyAttribute)iterator.next();
				xmlElement.addAttribute(new XmlAttribute(tinyAttribute.getQualifiedName(), tinyAttribute.getValue()));
			}
			iterator = rootElem.getDeclaredNamespaces().entrySet().iterator();
			string name;
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				TRAP.trap();
				// A null or empty prefix key means the default namespace and becomes plain
				// "xmlns"; a key "r" becomes "xmlns:r". The namespace URI is the value.
				name = "xmlns";
				if (entry.getKey() != null && java.lang.String.instancehelper_length((string)entry.getKey()) > 0)
				{
					name = new StringBuilder().append("xmlns:").append((string)entry.getKey()).toString();
				}
				xmlElement.addAttribute(new XmlAttribute(name, (string)entry.getValue()));
			}
			iterator = rootElem.children().iterator();
			while (iterator.hasNext())
			{
				TinyElement childElem = (TinyElement)iterator.next();
				xmlElement.addChild(XmlElement.FromTinyElem(childElem));
			}
			return xmlElement;
		}

		[LineNumberTable(new byte[]
		{
			161,
			18,
			134,
			104,
			136,
			172,
			159,
			17,
			104,
			158,
			108,
			104,
			108,
			124,
			162,
			127,
			17
		})]
		public override string toString()
		{
			// A null attribute list serializes as nothing between the tag name and '>'.
			string attrText;
			if (this.attributes == null)
			{
				attrText = "";
			}
			else
			{
				attrText = this.attributes.toString();
			}
			string xml = new StringBuilder().append("<").append(this.tagName).append(attrText).append(">\n").toString();
			// When text is set it is written in place of the children, so an element with text set
			// never serializes its children; for tag "t", no attributes and text "hi" the result
			// is "<t>\nhi</t>\n".
			if (this.text != null)
			{
				xml = new StringBuilder().append(xml).append(this.text).toString();
			}
			else
			{
				ListIterator listIterator = this.children.listIterator();
				while (listIterator.hasNext())
				{
					XmlElement xmlElement = (XmlElement)listIterator.next();
					xml = new StringBuilder().append(xml).append(xmlElement.toString()).toString();
				}
			}
			xml = new StringBuilder().append(xml).append("</").append(this.tagName).append(">\n").toString();
			return xml;
		}

		[LineNumberTable(new byte[]
		{
			160,
			100,
			127,
			1,
			110,
			34,
			162
		})]
		public virtual XmlElement getFirstChild(string tag)
		{
			// Checks direct children only, in list order, returning the first match or null.
			java.util.Iterator iterator = this.children.iterator();
			while (iterator.hasNext())
			{
				XmlElement xmlElement = (XmlElement)iterator.next();
				if (java.lang.String.instancehelper_equals(tag, xmlElement.getTagName()))
				{
					return xmlElement;
				}
			}
			return null;
		}

		[LineNumberTable(new byte[]
		{
			160,
			114,
			112,
			126,
			2,
			198
		})]
		public virtual int getFirstChildIndex(string tag)
		{
			// Unlike getFirstChild, a missing tag throws NoSuchElementException instead of
			// returning a marker value.
			for (int i = 0; i < this.children.size(); i++)
			{
				if (java.lang.String.instancehelper_equals(tag, ((XmlElement)this.children.get(i)).getTagName()))
				{
					return i;
				}
			}
			throw new NoSuchElementException();
		}

		[LineNumberTable(266)]
		public virtual java.util.Iterator createIterator()
		{
			// Walks all descendants in pre-order but does not include this element itself.
			return new XmlElement.Iterator(this, this);
		}

		[LineNumberTable(new byte[]
		{
			160,
			186,
			111,
			108,
			110,
			98,
			130
		})]
		public virtual XmlElement getFirstDescendent(string tagName)
		{
			// Because the iterator is pre-order, the match returned is the first in document
			// order, not necessarily the shallowest.
			java.util.Iterator iterator = this.createIterator();
			while (iterator.hasNext())
			{
				XmlElement xmlElement = (XmlElement)iterator.next();
				if (java.lang.String.instancehelper_equals(tagName, xmlElement.getTagName()))
				{
					return xmlElement;
				}
			}
			return null;
		}

		[LineNumberTable(357)]
		public virtual bool containsAttribute(string attrName)
		{
			// Throws if the attribute list is null, which can happen after copying an element that
			// had none.
			return this.attributes.containsAttribute(attrName);
		}

		[LineNumberTable(new byte[]
		{
			159,
			176,
			104,
			108,
			140,
			108,
			108
		})]
		public XmlElement(XmlElement src)
		{
			// Shares the source's children list and attribute list, so adding or removing a child
			// or attribute on either object shows up in both.
			this.tagName = src.tagName;
			this.text = src.text;
			this.children = src.children;
			this.attributes = src.attributes;
		}

		[LineNumberTable(55)]
		public virtual XmlElement deepCopy()
		{
			// Goes through the private constructor, which copies children and attributes into new
			// lists.
			return new XmlElement(this, true);
		}

		[LineNumberTable(new byte[]
		{
			16,
			255,
			21,
			69,
			226,
			60,
			97,
			114,
			98,
			180
		})]
		public static XmlElement FromXMLString(string xmlString)
		{
			TinyDocument tinyDocument;
			try
			{
				// The string is encoded as UTF-8 bytes before parsing; both checked failures are
				// rethrown as RuntimeException with the original message and cause.
				tinyDocument = TinyDocument.load(new ByteArrayInputStream(java.lang.String.instancehelper_getBytes(xmlString, "UTF8")));
			}
			catch (TinyException x)
			{
				TinyException ex = ByteCodeHelper.MapException<TinyException>(x, ByteCodeHelper.MapFlags.NoRemapping);
				string message = Throwable.instancehelper_getMessage(ex);
				throw new RuntimeException(message, ex);
			}
			catch (UnsupportedEncodingException x)
			{
				UnsupportedEncodingException ex = ByteCodeHelper.MapException<UnsupportedEncodingException>(x, ByteCodeHelper.MapFlags.NoRemapping);
				string message = Throwable.instancehelper_getMessage(ex);
				throw new RuntimeException(message, ex);
			}
			return XmlElement.FromTinyElem(tinyDocument.getRootElement());
		}

		public virtual string getText()
		{
			return this.text;
		}

		public virtual void setText(string toSet)
		{
			this.text = toSet;
		}

		[LineNumberTable(new byte[]
		{
			97,
			104,
			137,
			159,
			2
		})]
		public virtual void addText(string toAdd)
		{
			// Appending to null text starts the text with toAdd, so repeated calls concatenate
			// pieces; passing null first leaves text null.
			if (this.text == null)
			{
				this.text = toAdd;
			}
			else
			{
				this.text = new StringBuilder().append(this.text).append(toAdd).toString();
			}
		}

		[LineNumberTable(159)]
		public virtual bool isEmpty()
		{
			// True only when there are neither attributes nor children.
			return this.attributes.size() == 0 && children.size() == 0;
		}

		[LineNumberTable(new byte[]
		{
			126,
			109
		})]
		public virtual void removeChild(XmlElement child)
		{
			// ArrayList.remove(Object) drops the first child for which equals holds, so a
			// structurally equal child may be removed instead of the given instance.
			this.children.remove(child);
		}

		[LineNumberTable(new byte[]
		{
			160,
			70,
			116,
			108,
			110,
			102,
			98
		})]
		public virtual void removeChild(string childName)
		{
			// Removes every child with the matching tag; removing through the iterator keeps the
			// traversal valid.
			java.util.Iterator iterator = this.children.iterator();
			while (iterator.hasNext())
			{
				XmlElement xmlElement = (XmlElement)iterator.next();
				if (java.lang.String.instancehelper_equals(xmlElement.getTagName(), childName))
				{
					iterator.remove();
				}
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			82,
			100,
			109
		})]
		public virtual void removeChild(int index)
		{
			// Negative indexes are ignored; an index at or past the size throws from ArrayList.
			if (index >= 0)
			{
				this.children.remove(index);
			}
		}

		[LineNumberTable(new byte[]
		{
			160,
			90,
			109
		})]
		public virtual void removeChildren()
		{
			this.children.clear();
		}

		[LineNumberTable(242)]
		public virtual bool containsChild(string tag)
		{
			return this.getFirstChild(tag) != null;
		}

		[LineNumberTable(258)]
		public virtual int getNumChildren()
		{
			return this.children.size();
		}

		[LineNumberTable(new byte[]
		{
			160,
			161,
			104,
			114,
			109,
			121
		})]
		public virtual void moveElementToEnd(string tagName)
		{
			// For children [x, y, z], moving "x" removes index 0 and appends it, giving [y, z, x];
			// an absent tag throws from getFirstChildIndex.
			int firstChildIndex = this.getFirstChildIndex(tagName);
			XmlElement xmlElement = (XmlElement)this.children.get(firstChildIndex);
			this.children.remove(firstChildIndex);
			this.children.add(this.children.size(), xmlElement);
		}

		[LineNumberTable(new byte[]
		{
			160,
			173,
			120,
			115,
			143
		})]
		public virtual void moveElementToFront(string tagName)
		{
			// The index is looked up twice, but the list is unchanged between lookups, so both
			// give the same position; for [x, y, z], moving "z" gives [z, x, y].
			XmlElement value = (XmlElement)this.children.get(this.getFirstChildIndex(tagName));
			this.children.remove(this.getFirstChildIndex(tagName));
			this.children.add(0, value);
		}

		[LineNumberTable(316)]
		public virtual bool containsDescendent(string tagName)
		{
			return this.getFirstDescendent(tagName) != null;
		}

		[LineNumberTable(new byte[]
		{
			160,
			209,
			104,
			105
		})]
		public virtual void addToDescendent(string descendentTag, XmlElement toAdd)
		{
			// Adds to the first descendant in pre-order with that tag; if none exists the call
			// fails on a null reference.
			XmlElement firstDescendent = this.getFirstDescendent(descendentTag);
			firstDescendent.addChild(toAdd);
		}

		public virtual XmlAttributeList getAttributes()
		{
			return this.attributes;
		}

		[LineNumberTable(new byte[]
		{
			161,
			7,
			104,
			108,
			106
		})]
		public virtual XmlAttribute getFirstDescendentAttribute(string tagName, string attrName)
		{
			XmlElement firstDescendent = this.getFirstDescendent(tagName);
			XmlAttribute result;
			// Returns null both when no descendant has the tag and when the first one found lacks
			// the attribute; later descendants with the same tag are not consulted.
			if (firstDescendent != null && firstDescendent.containsAttribute(attrName))
			{
				result = firstDescendent.getAttribute(attrName);
			}
			else
			{
				result = null;
			}
			return result;
		}

		[LineNumberTable(417)]
		public virtual string attrString()
		{
			return this.attributes.toString();
		}

		[LineNumberTable(476)]
		public override int hashCode()
		{
			// Depends only on the child count, which equals also compares, so equal elements get
			// equal hash codes.
			return 1 + this.children.size();
		}

		[LineNumberTable(new byte[]
		{
			161,
			110,
			101
		})]
		public virtual XmlElement getAttrList()
		{
			TRAP.trap();
			return null;
		}

		[System.Security.SecurityCritical, HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Hands field serialization to the IKVM runtime helper; the explicit interface method
			// below routes here so subclasses can override it.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected XmlElement(SerializationInfo info, StreamingContext context)
		{
			// Restores fields through the IKVM helper when deserialized by .NET serialization.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		[System.Serializable, InnerClass(null, Modifiers.Private), Implements(new string[]
		{
			"java.util.Iterator",
			"java.io.Serializable"
		})]
		internal class Iterator : java.lang.Object, java.util.Iterator, java.io.Serializable.__Interface, ISerializable
		{
			// Holds one child iterator per level of the walk; the top is the deepest level still
			// being visited.
			[Signature("Ljava/util/Stack<Ljava/util/Iterator;>;")]
			private java.util.Stack stack;

			[ModifiersAttribute(Modifiers.Final | Modifiers.Synthetic)]
			internal XmlElement outer;

			[LineNumberTable(new byte[]
			{
				161,
				173,
				109,
				130,
				113,
				104,
				108,
				137
			})]
			public virtual bool hasNext()
			{
				bool result;
				// Pops exhausted iterators and retries until one has more elements or the stack is
				// empty, so hasNext can change the stack.
				if (this.stack.empty())
				{
					result = false;
				}
				else
				{
					java.util.Iterator iterator = (java.util.Iterator)this.stack.peek();
					if (!iterator.hasNext())
					{
						this.stack.pop();
						result = this.hasNext();
					}
					else
					{
						result = true;
					}
				}
				return result;
			}

			[LineNumberTable(new byte[]
			{
				161,
				157,
				15,
				171,
				119
			})]
			public Iterator(XmlElement outer, XmlElement root)
			{
				this.outer = outer;
				this.stack = new java.util.Stack();
				// Starts with the root's children only, which is why the root itself is never
				// returned.
				this.stack.push(root.getChildren().iterator());
			}

			[LineNumberTable(new byte[]
			{
				161,
				161,
				104,
				113,
				108,
				104,
				151,
				130
			})]
			public virtual object next()
			{
				object result;
				if (this.hasNext())
				{
					// After returning an element, its children's iterator is pushed so they come
					// before its next sibling; for a root with children A (holding B) and C, the
					// order is A, B, C.
					java.util.Iterator iterator = (java.util.Iterator)this.stack.peek();
					XmlElement xmlElement = (XmlElement)iterator.next();
					if (xmlElement is XmlElement)
					{
						this.stack.push(xmlElement.getChildren().iterator());
					}
					result = xmlElement;
				}
				else
				{
					throw new NoSuchElementException();
				}
				return result;
			}

			[LineNumberTable(556)]
			public virtual void remove()
			{
				// Removal is not supported because the stack of iterators can't track changes to
				// the tree.
				throw new UnsupportedOperationException();
			}

			[HideFromJava]
			public virtual void forEachRemaining(Consumer consumer)
			{
				// Uses the java.util.Iterator default, which repeatedly calls hasNext and next.
				java.util.Iterator.__DefaultMethods.forEachRemaining(this, consumer);
			}

			[System.Security.SecurityCritical, HideFromJava]
			protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				global::ikvm.@internal.Serialization.writeObject(this, info);
			}

			void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
			{
				this.GetObjectData(p0, p1);
			}

			[HideFromJava]
			protected Iterator(SerializationInfo info, StreamingContext context)
			{
				global::ikvm.@internal.Serialization.readObject(this, info);
			}
		}

		[Signature("Ljava/util/LinkedList<Lnet/obteren/util/xml/XmlElement;>;"), System.Serializable]
		public class XmlElementList : LinkedList
		{
			[LineNumberTable(new byte[]
			{
				161,
				127,
				111,
				108,
				110,
				98,
				130
			})]
			public virtual bool containsD(string tagName)
			{
				// Scans from the last element toward the first, stopping at the first tag match.
				java.util.Iterator iterator = this.descendingIterator();
				while (iterator.hasNext())
				{
					XmlElement xmlElement = (XmlElement)iterator.next();
					if (java.lang.String.instancehelper_equals(xmlElement.getTagName(), tagName))
					{
						return true;
					}
				}
				return false;
			}

			[LineNumberTable(484)]
			public XmlElementList()
			{
			}

			[LineNumberTable(487)]
			public virtual XmlElement getSecondLast()
			{
				// For a list of five elements this reads index 3; with fewer than two elements
				// LinkedList.get throws.
				return (XmlElement)this.get(this.size() - 2);
			}

			[HideFromJava]
			protected XmlElementList(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}
		}
	}
}
