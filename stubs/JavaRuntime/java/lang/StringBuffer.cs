// Replacement for the Java runtime (IKVM + JDK): java.lang.StringBuffer, handing on to System.Text.StringBuilder with Java texts of values.

namespace java.lang
{
	[global::System.Serializable]
	public sealed class StringBuffer : Object, CharSequence.__Interface, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Nothing here takes a lock, unlike Java's StringBuffer, whose methods are synchronized.
		/// </summary>
		private readonly global::System.Text.StringBuilder text;

		public StringBuffer()
		{
			text = new global::System.Text.StringBuilder(16);
		}

		public StringBuffer(int capacity)
		{
			if (capacity < 0)
			{
				throw new NegativeArraySizeException(Integer.toString(capacity));
			}
			text = new global::System.Text.StringBuilder(capacity);
		}

		public StringBuffer(string str)
		{
			// A null str gives an empty buffer, since .NET's StringBuilder accepts null, where
			// Java throws NullPointerException.
			text = new global::System.Text.StringBuilder(str);
		}

		public StringBuffer append(object obj)
		{
			text.Append(String.valueOf(obj));
			return this;
		}

		public StringBuffer append(string str)
		{
			text.Append(str ?? "null");
			return this;
		}

		public StringBuffer append(char c)
		{
			text.Append(c);
			return this;
		}

		public StringBuffer append(int i)
		{
			text.Append(Integer.toString(i));
			return this;
		}

		public StringBuffer append(long l)
		{
			text.Append(Long.toString(l));
			return this;
		}

		public StringBuffer append(float f)
		{
			text.Append(Float.toString(f));
			return this;
		}

		public StringBuffer insert(int offset, string str)
		{
			checkOffset(offset);
			text.Insert(offset, str ?? "null");
			return this;
		}

		public StringBuffer insert(int offset, object obj)
		{
			return insert(offset, String.valueOf(obj));
		}

		public StringBuffer insert(int offset, char c)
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
		public StringBuffer delete(int start, int end)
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

		public StringBuffer deleteCharAt(int index)
		{
			checkIndex(index);
			text.Remove(index, 1);
			return this;
		}

		public StringBuffer replace(int start, int end, string str)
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

		public int lastIndexOf(string str, int fromIndex)
		{
			return String.instancehelper_lastIndexOf(text.ToString(), str, fromIndex);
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
