// Replacement for the Java runtime (IKVM + JDK): java.util.Iterator (the core's minimal shape; slice B, java.util, owns it).

namespace java.util
{
	public interface Iterator
	{
		bool hasNext();

		object next();

		void remove();

		void forEachRemaining(java.util.function.Consumer action);

		public static void __forEachRemaining(Iterator iterator, java.util.function.Consumer action)
		{
			__DefaultMethods.forEachRemaining(iterator, action);
		}

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static void forEachRemaining(Iterator iterator, java.util.function.Consumer action)
			{
				if (action == null)
				{
					throw new java.lang.NullPointerException();
				}
				while (iterator.hasNext())
				{
					action.accept(iterator.next());
				}
			}

			public static void remove(Iterator iterator)
			{
				throw new java.lang.UnsupportedOperationException("remove");
			}
		}
	}
}
