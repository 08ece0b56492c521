// Replacement for Saxon's API over XPath2: net.sf.saxon.s9api.XdmSequenceIterator, an iterator over the items of a sequence or an axis.

using System.Collections.Generic;

namespace net.sf.saxon.s9api
{
	public class XdmSequenceIterator : java.lang.Object, java.util.Iterator
	{
		private readonly List<XdmItem> items;

		private int next_;

		internal XdmSequenceIterator(List<XdmItem> items)
		{
			this.items = items;
		}

		public virtual bool hasNext()
		{
			return next_ < items.Count;
		}

		public virtual XdmItem next()
		{
			if (!hasNext())
			{
				throw new java.util.NoSuchElementException();
			}
			return items[next_++];
		}

		object java.util.Iterator.next()
		{
			return next();
		}

		public virtual void remove()
		{
			java.util.Iterator.__DefaultMethods.remove(this);
		}

		public virtual void forEachRemaining(java.util.function.Consumer action)
		{
			java.util.Iterator.__DefaultMethods.forEachRemaining(this, action);
		}

		// Ends the iteration: nothing further is read.
		public virtual void close()
		{
			next_ = items.Count;
		}
	}
}
