// Replacement for the Java runtime (JDK): java.text.Format, the base of the number, date and message formats.

namespace java.text
{
	[global::System.Serializable]
	public abstract class Format : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface
	{
		internal Format()
		{
		}

		public string format(object obj)
		{
			var buf = new global::System.Text.StringBuilder();
			formatObject(obj, buf);
			return buf.ToString();
		}

		// Java's format(Object, StringBuffer, FieldPosition) without the field position.
		internal abstract void formatObject(object obj, global::System.Text.StringBuilder toAppendTo);

		protected override object clone()
		{
			return MemberwiseClone();
		}
	}
}
