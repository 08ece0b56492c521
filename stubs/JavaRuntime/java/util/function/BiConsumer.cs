// Replacement for the Java runtime (JDK): java.util.function.BiConsumer, with the IKVM __DefaultMethods.

namespace java.util.function
{
	public interface BiConsumer
	{
		void accept(object t, object u);

		BiConsumer andThen(BiConsumer after);

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static BiConsumer andThen(BiConsumer consumer, BiConsumer after)
			{
				if (after == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda((t, u) =>
				{
					consumer.accept(t, u);
					after.accept(t, u);
				});
			}
		}

		internal sealed class Lambda : java.lang.Object, BiConsumer
		{
			private readonly global::System.Action<object, object> action;

			internal Lambda(global::System.Action<object, object> action)
			{
				this.action = action;
			}

			public void accept(object t, object u)
			{
				action(t, u);
			}

			public BiConsumer andThen(BiConsumer after)
			{
				return __DefaultMethods.andThen(this, after);
			}
		}
	}
}
