/*
 * Pairs an id string with a boxed val integer, deriving directly from java.lang.Object; both start
 * null because the constructor assigns nothing.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public class FitTextPropertyFields : j.lang.Object
	{
		public string id;
		public java.lang.Integer val;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FitTextPropertyFields()
		{
		}
	}
}
