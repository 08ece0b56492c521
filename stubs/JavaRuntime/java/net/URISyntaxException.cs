// Replacement for the Java runtime (JDK): java.net.URISyntaxException, thrown for a string that is not a URI.

using System.Runtime.Serialization;

namespace java.net
{
	[global::System.Serializable]
	public class URISyntaxException : java.lang.Exception
	{
		private readonly string input;

		private readonly int index;

		public URISyntaxException(string input, string reason, int index)
			: base(reason)
		{
			if (input == null || reason == null)
			{
				throw new java.lang.NullPointerException();
			}
			if (index < -1)
			{
				throw new java.lang.IllegalArgumentException();
			}
			this.input = input;
			this.index = index;
		}

		/// <summary>
		/// input and index are not restored from the serialized data. They stay null and 0, so
		/// getMessage then ends with " at index 0: " and no input.
		/// </summary>
		protected URISyntaxException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override string getMessage()
		{
			string message = base.getMessage();
			if (index > -1)
			{
				message += " at index " + index;
			}
			return message + ": " + input;
		}
	}
}
