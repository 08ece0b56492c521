/*
 * Adds deque-style first and last access on top of java.util.ArrayList, using index 0 for the
 * front and size()-1 for the back.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.util;

namespace net.obteren.document
{
	[Serializable]
	public class ListWrapper : global::java.util.ArrayList
	{
		public virtual object removeLast()
		{
			// On an empty list size()-1 is -1, so this and getLast throw an index-out-of-bounds
			// exception rather than returning null.
			object result = base.@remove(size() - 1);
			return result;
		}

		public virtual object getLast()
		{
			object result = base.@get(size() - 1);
			return result;
		}

		public ListWrapper()
		{
		}

		public ListWrapper(Collection c)
			: base(c)
		{
		}

		public virtual object getFirst()
		{
			object result = base.@get(0);
			return result;
		}

		public virtual object removeFirst()
		{
			object result = base.@remove(0);
			return result;
		}

		public virtual void addFirst(object o)
		{
			// Inserting at 0 shifts every existing element right by one.
			base.@add(0, o);
		}

		public virtual void addLast(object o)
		{
			base.@add(o);
		}

		public override bool addAll(Collection c)
		{
			return base.addAll(c);
		}

		public override bool addAll(int index, Collection c)
		{
			return base.addAll(index, c);
		}

		[HideFromJava]
		protected ListWrapper(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
