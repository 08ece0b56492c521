// Replacement for the Java runtime (IKVM + JDK): java.lang.CharSequence, the IKVM ghost interface over strings and string builders.

namespace java.lang
{
	// A ghost: a struct holding the object (a string or a __Interface), so that a string is a CharSequence.
	public struct CharSequence
	{
		public object __ref;

		public interface __Interface
		{
			string toString();
		}

		public static CharSequence Cast(object obj)
		{
			if (obj != null && !IsInstance(obj))
			{
				throw new ClassCastException(obj.GetType().FullName + " cannot be cast to java.lang.CharSequence");
			}
			CharSequence sequence;
			sequence.__ref = obj;
			return sequence;
		}

		public static bool IsInstance(object obj)
		{
			return obj is string || obj is __Interface;
		}

		public static implicit operator CharSequence(string s)
		{
			CharSequence sequence;
			sequence.__ref = s;
			return sequence;
		}

		public string toString()
		{
			if (__ref == null)
			{
				throw new NullPointerException();
			}
			return __ref is string s ? s : ((__Interface)__ref).toString();
		}

		public override string ToString()
		{
			return toString();
		}
	}
}
