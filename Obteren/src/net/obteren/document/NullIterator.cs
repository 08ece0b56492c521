/*
 * An iterator over nothing: hasNext is always false, next returns null instead of an element, and
 * remove throws UnsupportedOperationException.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using java.util.function;

namespace net.obteren.document
{
	public class NullIterator : global::java.lang.Object, Iterator
	{
		public NullIterator()
		{
		}

		public virtual object next()
		{
			return null;
		}

		public virtual bool hasNext()
		{
			return false;
		}

		public virtual void remove()
		{
			throw new UnsupportedOperationException();
		}

		[HideFromJava]
		public virtual void forEachRemaining(Consumer action)
		{
			// The default implementation loops while hasNext is true, so the action is never
			// called.
			Iterator.__DefaultMethods.forEachRemaining(this, action);
		}
	}
}
