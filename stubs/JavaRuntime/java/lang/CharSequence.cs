// Replacement for the Java runtime (IKVM + JDK): java.lang.CharSequence, the IKVM ghost interface over strings and string builders.

namespace java.lang
{
	// A ghost: a struct holding the object (a string or a __Interface), so that a string is a CharSequence.
	public struct CharSequence
	{
		public object __ref;

		public interface __Interface
		{
			char charAt(int index);

			int length();

			CharSequence subSequence(int start, int end);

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

		public object ToObject()
		{
			return __ref;
		}

		public char charAt(int index)
		{
			if (__ref is string s)
			{
				if (index < 0 || index >= s.Length)
				{
					throw new StringIndexOutOfBoundsException(index);
				}
				return s[index];
			}
			return Interface.charAt(index);
		}

		public int length()
		{
			return __ref is string s ? s.Length : Interface.length();
		}

		public CharSequence subSequence(int start, int end)
		{
			return __ref is string s ? String.instancehelper_substring(s, start, end) : Interface.subSequence(start, end);
		}

		public string toString()
		{
			return __ref is string s ? s : Interface.toString();
		}

		public override string ToString()
		{
			return toString();
		}

		private __Interface Interface
		{
			get
			{
				if (__ref == null)
				{
					throw new NullPointerException();
				}
				return (__Interface)__ref;
			}
		}
	}
}
