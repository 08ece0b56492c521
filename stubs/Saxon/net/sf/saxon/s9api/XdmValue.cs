// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmValue, a sequence of items (nodes and atomic values).

using System.Collections.Generic;

namespace net.sf.saxon.s9api
{
	public class XdmValue : java.lang.Object, java.lang.Iterable
	{
		private readonly List<XdmItem> items;

		internal XdmValue(List<XdmItem> items)
		{
			this.items = items;
		}

		// For the items, each a sequence of one.
		internal XdmValue()
		{
		}

		// A sequence as Saxon hands it out: the empty sequence, the item itself when there is one, else the list.
		internal static XdmValue wrap(List<XdmItem> items)
		{
			if (items.Count == 0)
			{
				return XdmEmptySequence.getInstance();
			}
			return items.Count == 1 ? items[0] : new XdmValue(items);
		}

		internal virtual List<XdmItem> toList()
		{
			return items;
		}

		public virtual int size()
		{
			return items.Count;
		}

		public virtual XdmItem itemAt(int n)
		{
			if (n < 0 || n >= size())
			{
				throw new java.lang.IndexOutOfBoundsException(java.lang.String.valueOf(n));
			}
			return toList()[n];
		}

		public virtual java.util.Iterator iterator()
		{
			return new XdmSequenceIterator(toList());
		}

		public virtual void forEach(java.util.function.Consumer action)
		{
			java.lang.Iterable.__DefaultMethods.forEach(this, action);
		}

		public virtual java.util.Spliterator spliterator()
		{
			return java.lang.Iterable.__DefaultMethods.spliterator(this);
		}

		global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return new ikvm.lang.IterableEnumerator(this);
		}
	}
}
