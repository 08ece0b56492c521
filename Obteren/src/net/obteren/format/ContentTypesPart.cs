/*
 * Ordered, growable list of content-type entries, kept in insertion order with duplicates allowed.
 * It can be iterated both as a Java Iterable and as a .NET IEnumerable.
 */
using System;
using System.Collections;


namespace net.obteren.format
{
	public class ContentTypesPart : java.lang.Object, java.lang.Iterable, IEnumerable
	{
		public ContentTypesPart() : base()
		{
			contentTypes = new java.util.ArrayList();
		}

		public virtual void  add(ContentType contentType)
		{
			contentTypes.add(contentType);
		}

		public virtual java.util.Iterator iterator()
		{
			return contentTypes.iterator();
		}

		/// <summary>
		/// Throws at once on a null action, even when the list is empty.
		/// </summary>
		public virtual void forEach(java.util.function.Consumer action)
		{
			java.util.Objects.requireNonNull(action);
			for (java.util.Iterator it = iterator(); it.hasNext(); )
				action.accept(it.next());
		}

		public virtual java.util.Spliterator spliterator()
		{
			// Uses no characteristics flags and an unknown size, so a consumer can assume nothing
			// about ordering or count.
			return java.util.Spliterators.spliteratorUnknownSize(iterator(), 0);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}

		private java.util.List contentTypes;
	}

}
