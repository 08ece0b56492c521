/*
 * Holds one XML attribute as a namespace URI, prefix, local name and value, and can rebuild the
 * prefixed name. One constructor splits a qualified name such as "p:n" at its first colon and
 * always leaves the namespace URI null. The other takes all four parts directly. The getters
 * return the stored fields as they are, nulls included.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.lang;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace net.obteren.env.xml
{
	public sealed class TinyAttribute : java.lang.Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string namespaceURI;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string namespacePrefix;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string localName;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string value;

		[LineNumberTable(new byte[]
		{
			159, 170, 104, 99, 127, 0, 107, 117, 118, 137, 
			103, 178, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TinyAttribute(string qualifiedName, string value)
		{

			// A null qualified name leaves all three name fields null; only the value is kept.
			if (qualifiedName == null)
			{
				this.localName = null;
				namespaceURI = null;
				namespacePrefix = null;
			}
			else if (java.lang.String.instancehelper_indexOf(qualifiedName, 58) != -1)
			{
				namespacePrefix = java.lang.String.instancehelper_substring(qualifiedName, 0, java.lang.String.instancehelper_indexOf(qualifiedName, 58));
				localName = java.lang.String.instancehelper_substring(qualifiedName, java.lang.String.instancehelper_indexOf(qualifiedName, 58) + 1);
				namespaceURI = null;
			}
			else
			{
				// Without a colon the whole name becomes the local name and there is no prefix.
				localName = qualifiedName;
				namespaceURI = null;
				namespacePrefix = null;
			}
			this.value = value;
		}

		[LineNumberTable(new byte[]
		{
			159, 186, 104, 112, 103, 103, 103, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TinyAttribute(string namespaceURI, string namespacePrefix, string localName, string value)
		{
			TRAP.trap(java.lang.String.instancehelper_equals(localName, "xmlns"));
			// The parts are stored exactly as given, with no splitting or null checks.
			this.namespaceURI = namespaceURI;
			this.namespacePrefix = namespacePrefix;
			this.localName = localName;
			this.value = value;
		}

		public string getNamespaceURI()
		{
			return namespaceURI;
		}

		public string getNamespacePrefix()
		{
			return namespacePrefix;
		}

		public string getLocalName()
		{
			return localName;
		}

		[LineNumberTable(new byte[]
		{
			22, 103, 118, 127, 12
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string getQualifiedName()
		{
			string result = localName;
			// A null or empty prefix yields the bare local name: prefix "" and local "x" give "x",
			// while prefix "p" gives "p:x".
			if (namespacePrefix != null && java.lang.String.instancehelper_length(namespacePrefix) > 0)
			{
				result = new java.lang.StringBuilder().append(namespacePrefix).append(":").append(localName).toString();
			}
			return result;
		}

		public string getValue()
		{
			return value;
		}
	}
}
