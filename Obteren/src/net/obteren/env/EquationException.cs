/*
 * Signals a failure while evaluating an equation, tagged with one of the subtype constants and
 * defaulting to UNKNOWN. The constructors differ in whether a cause is kept and in the message:
 * only the (message, subType) form, which the one-argument form also reaches, prefixes
 * "EquationException: ". A copy constructor rebuilds an existing exception with the same message,
 * cause and subtype and records the original equation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using IKVM.Attributes;
using java.util;
using net.obteren.tags;

namespace net.obteren.env
{
	[Serializable]
	public class EquationException : ObterenException
	{
		[LineNumberTable(new byte[] { 159, 170, 234, 61, 199, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EquationException(string message, Exception cause, int subType)
			: base(message, cause)
		{
			this.subType = 0;
			this.subType = subType;
		}

		/// <summary>
		/// The cause comes through SystemWrapper.getExceptionCause, and subType is read straight
		/// from src, which must not be null since its getMessage is called first.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 175, 244, 56, 231, 74, 199, 108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EquationException(EquationException src, string originalEquation)
			: base(src.getMessage(), SystemWrapper.getExceptionCause(src))
		{
			this.subType = 0;
			this.originalEquation = originalEquation;
			this.subType = src.subType;
		}

		[LineNumberTable(new byte[]
		{
			159, 184, 232, 47, 231, 83
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EquationException(string message, string origSelect, string finalSelect, Map parameters, ForEachTag[] forEachTags, QueryTag[] queryTags, Exception cause, int subType)
			: base(message, cause)
		{
			this.subType = 0;
			this.subType = subType;
		}

		/// <summary>
		/// For example, message "bad token" becomes "EquationException: bad token".
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 189, 255, 3, 42, 231, 87, 103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EquationException(string message, int subType)
			: base("EquationException: " + message)
		{
			this.subType = 0;
			this.subType = subType;
		}

		[LineNumberTable(new byte[] { 1, 232, 38, 231, 92 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public EquationException(string message, string origSelect, string finalSelect, Map parameters, ForEachTag[] forEachTags, QueryTag[] queryTags, int subType)
			: base(message)
		{
			this.subType = 0;
			this.subType = subType;
		}

		/// <summary>An equation error of unknown subtype (the form the data and custom function tokens use).</summary>
		public EquationException(string message)
			: this(message, UNKNOWN)
		{
		}

		/// <summary>
		/// Unlike the one-argument form, this chain adds no prefix to the message.
		/// </summary>
		public EquationException(string message, Exception cause)
			: this(message, cause, UNKNOWN)
		{
		}

		[HideFromJava]
		protected EquationException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public const int UNKNOWN = 0;

		public const int WRONG_NUMBER_OF_PARAMETERS = 1;

		public const int INVALID_PARAMETER_TYPE = 2;

		public const int ERROR_EVALUATING_CUSTOM_FUNCTION = 3;

		public const int DATA_QUERY_ERROR = 4;

		public const int VARIABLE_SUBSTITUTION_ERROR = 5;

		/// <summary>
		/// Set only by the copy constructor; null for every other constructor.
		/// </summary>
		private string originalEquation;

		private int subType;
	}
}
