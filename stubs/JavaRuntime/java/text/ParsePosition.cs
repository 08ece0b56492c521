// Replacement for the Java runtime (JDK): java.text.ParsePosition, where a parse starts, ends or failed.

namespace java.text
{
	public class ParsePosition : java.lang.Object
	{
		private int index;
		private int errorIndex = -1;

		public ParsePosition(int index)
		{
			this.index = index;
		}

		public int getIndex()
		{
			return index;
		}

		public void setIndex(int index)
		{
			this.index = index;
		}

		public int getErrorIndex()
		{
			return errorIndex;
		}

		public void setErrorIndex(int errorIndex)
		{
			this.errorIndex = errorIndex;
		}

		public override bool equals(object obj)
		{
			return obj is ParsePosition other && other.index == index && other.errorIndex == errorIndex;
		}

		public override int hashCode()
		{
			return (errorIndex << 16) | index;
		}

		public override string toString()
		{
			return GetType().FullName + "[index=" + index + ",errorIndex=" + errorIndex + ']';
		}
	}
}
