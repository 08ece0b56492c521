using System;
using IKVM.Attributes;

namespace net.obteren.env
{
	/// <summary>
	/// Thrown when the report cannot be written in the requested output: a feature the output
	/// format or builder does not support, or a limit of the output (cell text length, nesting)
	/// that the template and data exceed. The type tells which limit; callers pass 0 for a
	/// failure while writing an element.
	/// </summary>
	[Serializable]
	public class OutputLimitationException : ObterenException
	{
		private int type;

		public OutputLimitationException(int type, string message)
			: base(message)
		{
			this.type = type;
		}

		public OutputLimitationException(int type, string message, System.Exception cause)
			: base(message, cause)
		{
			this.type = type;
		}

		[HideFromJava]
		protected OutputLimitationException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
