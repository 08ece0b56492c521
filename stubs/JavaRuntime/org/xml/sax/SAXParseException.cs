// Replacement for the Java runtime (JDK): org.xml.sax.SAXParseException, a parse error with its place in the document.

using System.Runtime.Serialization;

namespace org.xml.sax
{
	/// <summary>
	/// The public id is dropped, and toString omits it, which the JDK's prints when set.
	/// </summary>
	[global::System.Serializable]
	public class SAXParseException : SAXException
	{
		private readonly string systemId;

		private readonly int lineNumber;

		private readonly int columnNumber;

		public SAXParseException(string message, string publicId, string systemId, int lineNumber, int columnNumber, global::System.Exception e)
			: base(message, e)
		{
			this.systemId = systemId;
			this.lineNumber = lineNumber;
			this.columnNumber = columnNumber;
		}

		protected SAXParseException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override string toString()
		{
			return java.lang.Class.of(GetType()).getName() + "; " + (systemId != null ? "systemId: " + systemId + "; " : "") + "lineNumber: " + lineNumber + "; columnNumber: " + columnNumber + "; " + getMessage();
		}
	}
}
