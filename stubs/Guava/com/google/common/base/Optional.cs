// Replacement for Google Guava: com.google.common.base.Optional, a value that may be absent.

namespace com.google.common.@base
{
	/// <summary>
	/// Unlike Guava's generic Optional&lt;T&gt; with its separate absent and present subclasses,
	/// this stub is one sealed class over an untyped object.
	/// </summary>
	[global::System.Serializable]
	public sealed class Optional : java.lang.Object, java.io.Serializable.__Interface
	{
		private static readonly Optional ABSENT = new Optional(null);

		private readonly object reference;

		private Optional(object reference)
		{
			this.reference = reference;
		}

		public static Optional absent()
		{
			return ABSENT;
		}

		public static Optional of(object reference)
		{
			if (reference == null)
			{
				throw new java.lang.NullPointerException();
			}
			return new Optional(reference);
		}

		public bool isPresent()
		{
			return reference != null;
		}

		// The value; an absent one throws IllegalStateException.
		public object get()
		{
			if (reference == null)
			{
				throw new java.lang.IllegalStateException("Optional.get() cannot be called on an absent value");
			}
			return reference;
		}

		public override bool equals(object obj)
		{
			return obj is Optional other && (reference == null ? other.reference == null : java.lang.Object.instancehelper_equals(reference, other.reference));
		}

		public override int hashCode()
		{
			return reference == null ? 0x79a31aac : 0x598df91c + java.lang.Object.instancehelper_hashCode(reference);
		}

		public override string toString()
		{
			return reference == null ? "Optional.absent()" : "Optional.of(" + java.lang.Object.instancehelper_toString(reference) + ")";
		}
	}
}
