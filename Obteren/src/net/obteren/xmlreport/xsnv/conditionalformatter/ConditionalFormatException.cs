/*
 * Signals that a conditional format code could not be parsed, and keeps the offending code to
 * build its message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using net.obteren.xmlreport.xsnv.conditionalformatter;




namespace net.obteren.xmlreport.xsnv.conditionalformatter
{
	[Serializable]
	public class ConditionalFormatException : java.lang.Exception
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string formatCode;

		[LineNumberTable(new byte[]
		{
			159,
			148,
			104,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ConditionalFormatException(string formatCode)
		{
			this.formatCode = formatCode;
		}

		/// <summary>
		/// The message is always the fixed prefix followed by the stored code; a null code appears
		/// as the text null.
		/// </summary>
		[LineNumberTable(11), MethodImpl(MethodImplOptions.NoInlining)]
		public override string getMessage()
		{
			return new StringBuilder().append("Failed to parse conditional format code: ").append(this.formatCode).toString();
		}

		/// <summary>
		/// Lets .NET serialization rebuild the exception through the base class.
		/// </summary>
		[HideFromJava]
		protected ConditionalFormatException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
