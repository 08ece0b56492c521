// Replacement for the Java runtime (JDK): java.text.ParseException, thrown for text a format cannot parse.

using System.Runtime.Serialization;

namespace java.text
{
	[global::System.Serializable]
	public class ParseException : java.lang.Exception
	{
		private readonly int errorOffset;

		public ParseException(string s, int errorOffset)
			: base(s)
		{
			this.errorOffset = errorOffset;
		}

		protected ParseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
