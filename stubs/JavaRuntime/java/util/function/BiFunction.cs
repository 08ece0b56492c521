// Replacement for the Java runtime (JDK): java.util.function.BiFunction, with the IKVM __DefaultMethods.

namespace java.util.function
{
	public interface BiFunction
	{
		object apply(object t, object u);

		BiFunction andThen(Function after);

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static BiFunction andThen(BiFunction function, Function after)
			{
				if (after == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda((t, u) => after.apply(function.apply(t, u)));
			}
		}

		internal sealed class Lambda : java.lang.Object, BiFunction
		{
			private readonly global::System.Func<object, object, object> function;

			internal Lambda(global::System.Func<object, object, object> function)
			{
				this.function = function;
			}

			public object apply(object t, object u)
			{
				return function(t, u);
			}

			public BiFunction andThen(Function after)
			{
				return __DefaultMethods.andThen(this, after);
			}
		}
	}
}
