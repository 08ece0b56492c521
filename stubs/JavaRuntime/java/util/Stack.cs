// Replacement for the Java runtime (JDK): java.util.Stack, a Vector whose last element is the top.

namespace java.util
{
	[global::System.Serializable]
	public class Stack : Vector
	{
		public Stack()
		{
		}

		public virtual object push(object item)
		{
			add(item);
			return item;
		}

		public virtual object pop()
		{
			object top = peek();
			remove(size() - 1);
			return top;
		}

		public virtual object peek()
		{
			int count = size();
			if (count == 0)
			{
				throw new EmptyStackException();
			}
			return get(count - 1);
		}

		public virtual bool empty()
		{
			return size() == 0;
		}
	}
}
