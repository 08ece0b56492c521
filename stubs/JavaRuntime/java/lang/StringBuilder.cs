// Replacement for the Java runtime (IKVM + JDK): java.lang.StringBuilder, handing on to System.Text.StringBuilder with Java texts of values.

namespace java.lang
{
	[global::System.Serializable]
	public sealed class StringBuilder : Object, CharSequence.__Interface, java.io.Serializable.__Interface
	{
		private readonly global::System.Text.StringBuilder text;

		public StringBuilder()
		{
			text = new global::System.Text.StringBuilder(16);
		}

		public StringBuilder(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException(Integer.toString(capacity));
			}
			text = new global::System.Text.StringBuilder(capacity);
		}

		public StringBuilder(string str)
		{
			// A null str gives an empty builder, since .NET's StringBuilder accepts null, where
			// Java throws NullPointerException.
			text = new global::System.Text.StringBuilder(str);
		}

		public StringBuilder append(object obj)
		{
			text.Append(String.valueOf(obj));
			return this;
		}

		public StringBuilder append(string str)
		{
			text.Append(str ?? "null");
			return this;
		}

		public StringBuilder append(CharSequence s, int start, int end)
		{
			string str = s.__ref == null ? "null" : s.toString();
			text.Append(String.instancehelper_substring(str, start, end));
			return this;
		}

		public StringBuilder append(char[] str)
		{
			// A null array appends nothing, since .NET's Append ignores null, while Java throws
			// NullPointerException.
			text.Append(str);
			return this;
		}

		public StringBuilder append(char[] str, int offset, int len)
		{
			text.Append(str, offset, len);
			return this;
		}

		public StringBuilder append(bool b)
		{
			text.Append(b ? "true" : "false");
			return this;
		}

		public StringBuilder append(char c)
		{
			text.Append(c);
			return this;
		}

		public StringBuilder append(int i)
		{
			text.Append(Integer.toString(i));
			return this;
		}

		public StringBuilder append(long l)
		{
			text.Append(Long.toString(l));
			return this;
		}

		public StringBuilder append(float f)
		{
			text.Append(Float.toString(f));
			return this;
		}

		public StringBuilder append(double d)
		{
			text.Append(Double.toString(d));
			return this;
		}

		public StringBuilder insert(int offset, string str)
		{
			checkOffset(offset);
			text.Insert(offset, str ?? "null");
			return this;
		}

		public StringBuilder insert(int offset, char c)
		{
			return insert(offset, c.ToString());
		}

		private void checkOffset(int offset)
		{
			if (offset < 0 || offset > text.Length)
			{
				throw new StringIndexOutOfBoundsException("offset " + offset + ", length " + text.Length);
			}
		}

		// Removes start up to end (clipped to the length).
		public StringBuilder delete(int start, int end)
		{
			if (end > text.Length)
			{
				end = text.Length;
			}
			if (start < 0 || start > end)
			{
				throw new StringIndexOutOfBoundsException(start);
			}
			text.Remove(start, end - start);
			return this;
		}

		public StringBuilder deleteCharAt(int index)
		{
			checkIndex(index);
			text.Remove(index, 1);
			return this;
		}

		public StringBuilder replace(int start, int end, string str)
		{
			if (start < 0 || start > text.Length || start > end)
			{
				throw new StringIndexOutOfBoundsException(start);
			}
			if (end > text.Length)
			{
				end = text.Length;
			}
			// A null str inserts nothing here, where Java throws NullPointerException.
			text.Remove(start, end - start).Insert(start, str);
			return this;
		}

		private void checkIndex(int index)
		{
			if (index < 0 || index >= text.Length)
			{
				throw new StringIndexOutOfBoundsException(index);
			}
		}

		public char charAt(int index)
		{
			checkIndex(index);
			return text[index];
		}

		public void setCharAt(int index, char ch)
		{
			checkIndex(index);
			text[index] = ch;
		}

		public int length()
		{
			return text.Length;
		}

		public void setLength(int newLength)
		{
			if (newLength < 0)
			{
				throw new StringIndexOutOfBoundsException(newLength);
			}
			if (newLength < text.Length)
			{
				text.Length = newLength;
			}
			else
			{
				text.Append('\0', newLength - text.Length);
			}
		}

		public int indexOf(string str)
		{
			return String.instancehelper_indexOf(text.ToString(), str);
		}

		public int indexOf(string str, int fromIndex)
		{
			return String.instancehelper_indexOf(text.ToString(), str, fromIndex);
		}

		public string substring(int start)
		{
			return substring(start, text.Length);
		}

		public string substring(int start, int end)
		{
			if (start < 0 || end > text.Length || start > end)
			{
				throw new StringIndexOutOfBoundsException(start < 0 ? start : end);
			}
			return text.ToString(start, end - start);
		}

		public override string toString()
		{
			return text.ToString();
		}
	}
}
