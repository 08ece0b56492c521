/*
 * Abstract base shared by ElementPermStartFields and ElementPermEndFields, giving both a boxed
 * location and a StringProperty id on top of ElementFields.
 */
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using cli;
using j = global::java;
using System.Runtime.Versioning;
using IKVM.Attributes;

namespace net.obteren.document.atweb
{
	public abstract class ElementPermFields : ElementFields
	{
		public java.lang.Integer location;
		public StringProperty id;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPermFields()
		{
		}
	}
}
