/*
 * Checked exception with no state of its own. The constructors either take no message or pass one
 * to the base class, and the protected one restores instances during .NET serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
namespace net.obteren.util
{
	[Serializable]
	public class IllegalOperationException : java.lang.Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 151, 104 })]
		public IllegalOperationException()
		{
		}

		[LineNumberTable(new byte[] { 159, 155, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IllegalOperationException(string message)
			: base(message)
		{
		}

		[HideFromJava]
		protected IllegalOperationException(SerializationInfo a, StreamingContext b)
			: base(a, b)
		{
		}
	}
}
