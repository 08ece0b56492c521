// Replacement for the Java runtime (JDK): java.util.function.Consumer, with the IKVM __DefaultMethods.

namespace java.util.function
{
	public interface Consumer
	{
		void accept(object t);

		Consumer andThen(Consumer after);

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static Consumer andThen(Consumer consumer, Consumer after)
			{
				if (after == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda(t =>
				{
					consumer.accept(t);
					after.accept(t);
				});
			}
		}

		internal sealed class Lambda : java.lang.Object, Consumer
		{
			private readonly global::System.Action<object> action;

			internal Lambda(global::System.Action<object> action)
			{
				this.action = action;
			}

			public void accept(object t)
			{
				action(t);
			}

			public Consumer andThen(Consumer after)
			{
				return __DefaultMethods.andThen(this, after);
			}
		}
	}
}
