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

		public static Optional ofNullable(object value)
		{
			return value == null ? EMPTY : new Optional(value);
		}

		public bool isPresent()
		{
			return value != null;
		}

		public object get()
		{
			if (value == null)
			{
				throw new NoSuchElementException("No value present");
			}
			return value;
		}

		public object orElse(object other)
		{
			return value ?? other;
		}

		public override bool equals(object obj)
		{
			return obj is Optional other && Elements.Equal(value, other.value);
		}

		public override int hashCode()
		{
			return Elements.Hash(value);
		}

		public override string toString()
		{
			return value == null ? "Optional.empty" : "Optional[" + Elements.Text(value) + "]";
		}
	}
}
