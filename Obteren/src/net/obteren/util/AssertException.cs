using System;
using IKVM.Attributes;

namespace net.obteren.util
{
	/// <summary>
	/// Thrown when an internal assumption of the engine does not hold. The engine states its
	/// assumptions with <c>AssertException._assert(condition)</c>.
	/// </summary>
	[Serializable]
	public class AssertException : java.lang.RuntimeException
	{
		public AssertException()
		{
		}

		public AssertException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Throws an AssertException when the condition is false; stops at a trap first when debug
		/// mode is on.
		/// </summary>
		public static void _assert(bool condition)
		{
			if (!condition)
			{
				net.obteren.env.TRAP.trap();
				throw new AssertException("assertion failed");
			}
		}

		[HideFromJava]
		protected AssertException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
