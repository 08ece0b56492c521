/*
 * Signals that a JSON path mapping provider could not convert a value to the requested type. It
 * extends JsonPathException and adds only constructors for a wrapped cause or a message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using JavaAttribute;

namespace com.jayway.jsonpath.spi.mapper
{
	[SourceFile("MappingException.java")]
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	public class MappingException : JsonPathException
	{
		
		[LineNumberTable(new byte[]
		{
			159,
			164,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MappingException(global::System.Exception cause) : base(cause)
		{
		}
		
		[LineNumberTable(new byte[]
		{
			159,
			168,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MappingException(string message) : base(message)
		{
		}
		
		// Serialization constructor needed to rebuild the [Serializable] exception from
		// SerializationInfo.
		[HideFromJava]
		protected MappingException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
