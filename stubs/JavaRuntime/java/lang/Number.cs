// Replacement for the Java runtime (IKVM + JDK): java.lang.Number, the base of the boxed Java numbers.

namespace java.lang
{
	[global::System.Serializable]
	public abstract class Number : Object, java.io.Serializable.__Interface
	{
		public abstract int intValue();

		public abstract long longValue();

		public abstract float floatValue();

		public abstract double doubleValue();

		public virtual byte byteValue()
		{
			return unchecked((byte)intValue());
		}

		public virtual short shortValue()
		{
			return unchecked((short)intValue());
		}
	}
}
