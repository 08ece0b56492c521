/*
 * Builds an exception for failed imports whose message is derived from a numeric type code and
 * optional detail text. Each constructor passes its arguments through calcMessage, hands the
 * result to the base class, then stores the code in the type field.
 */
namespace net.obteren.env
{
	[global::System.Serializable]
	public class InvalidImportException : ObterenException
	{
		public const int PDF_IMPORT = 1;

		private int type;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
    159,
    184,
    111,
    103
})]
		public InvalidImportException(int type, global::System.String message): base(net.obteren.env.InvalidImportException.calcMessage(type, message))
		{
			this.type = type;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
    9,
    99,
    135,
    139,
    157
})]
		private static global::System.String calcMessage(int type, global::System.String message)
		{
			// Turning null into an empty string lets the length check below run without a null
			// test, and makes a PDF_IMPORT message end right after "Details: ".
			if (message == null)
			{
				message = "";
			}
			if (type == PDF_IMPORT)
			{
				return new java.lang.StringBuilder().append
				("Error: Invalid PDF attempted to be imported! Details: ").append
				(message).toString
				();
			}
			// For any code other than PDF_IMPORT the detail part is added only when non-empty:
			// type 3 with "bad" gives "Error code: 3, details: bad", and type 3 with "" gives just
			// "Error code: 3".
			return new java.lang.StringBuilder().append
			("Error code: ").append
			(type).append
			((java.lang.String.instancehelper_length(message) <= 0) ? "" : 
			new java.lang.StringBuilder().append
			(", details: ").append
			(message).toString
			()).toString
			();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
    159,
    171,
    115,
    103
})]
		public InvalidImportException(int type): base(net.obteren.env.InvalidImportException.calcMessage(type, ""))
		{
			this.type = type;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
    4,
    112,
    103
})]
		public InvalidImportException(int type, global::System.String message, global::System.Exception cause): base(net.obteren.env.InvalidImportException.calcMessage(type, message), cause)
		{
			this.type = type;
		}

		/// <summary>
		/// Used by .NET serialization to rebuild the exception; the type field is not assigned
		/// here, so it keeps its default of 0.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava]
		protected InvalidImportException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}
	}
}
