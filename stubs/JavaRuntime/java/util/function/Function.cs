// Replacement for the Java runtime (JDK): java.util.function.Function, with the IKVM __DefaultMethods and the hashed static names as called.

namespace java.util.function
{
	/// <summary>
	/// Java's static Function.identity() has no counterpart here.
	/// </summary>
	public interface Function
	{
		object apply(object t);

		Function compose(Function before);

		Function andThen(Function after);

		public static Function __n67dba47f1395bfb0dcac5b18(Function function, Function before)
		{
			return __DefaultMethods.compose(function, before);
		}

		public static Function __n371e0bbe69d3da72c8a9571a(Function function, Function after)
		{
			return __DefaultMethods.andThen(function, after);
		}

		// The Java default method bodies, for implementing classes to hand on to.
		public static class __DefaultMethods
		{
			public static Function compose(Function function, Function before)
			{
				if (before == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda(t => function.apply(before.apply(t)));
			}

			public static Function andThen(Function function, Function after)
			{
				if (after == null)
				{
					throw new java.lang.NullPointerException();
				}
				return new Lambda(t => after.apply(function.apply(t)));
			}
		}

		internal sealed class Lambda : java.lang.Object, Function
		{
			private readonly global::System.Func<object, object> function;

			internal Lambda(global::System.Func<object, object> function)
			{
				this.function = function;
			}

			public object apply(object t)
			{
				return function(t);
			}

			public Function compose(Function before)
			{
				return __DefaultMethods.compose(this, before);
			}

			public Function andThen(Function after)
			{
				return __DefaultMethods.andThen(this, after);
			}
		}
	}
}
