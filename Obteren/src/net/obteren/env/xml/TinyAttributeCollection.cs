/*
 * Collects attributes in insertion order and exposes them through a Java iterator. add builds a
 * namespaced TinyAttribute from its four parts and appends it, and duplicates are kept as separate
 * entries.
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
	public class TinyAttributeCollection : java.lang.Object
	{
		/// <summary>
		/// Backing list of TinyAttribute objects, in the order they were added.
		/// </summary>
		internal ArrayList attributes;

		[LineNumberTable(new byte[]
		{
			159, 151, 136
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TinyAttributeCollection()
		{
			attributes = new ArrayList();
		}

		[LineNumberTable(new byte[]
		{
			159, 157, 118
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void add(string namespaceURI, string namespacePrefix, string localName, string value)
		{
			attributes.add(new TinyAttribute(namespaceURI, namespacePrefix, localName, value));
		}

		[LineNumberTable(20)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Iterator getIterator()
		{
			// The iterator walks the live list, so calling add during iteration makes the
			// ArrayList iterator fail with ConcurrentModificationException.
			return attributes.iterator();
		}
	}
}
