// Replacement for the Java runtime (JDK): java.util.Optional.

namespace java.util
{
	public sealed class Optional : java.lang.Object
	{
		private static readonly Optional EMPTY = new Optional(null);

		private readonly object value;

		private Optional(object value)
		{
			this.value = value;
		}

		public static Optional empty()
		{
			return EMPTY;
		}

		public static Optional of(object value)
		{
			if (value == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Optional(value);
		}

		public object orElse(object other)
		{
			return value ?? other;
		}
	}
}
