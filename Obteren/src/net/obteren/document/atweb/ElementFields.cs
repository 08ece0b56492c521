/*
 * Abstract base giving each subclass a boxed status byte, a boxed referenceId and prev, next and
 * parent references to Element objects; all five start null because the constructor sets nothing.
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
	public abstract class ElementFields : j.lang.Object
	{
		public java.lang.Byte status;
		public net.obteren.document.element.Element prev;
		public net.obteren.document.element.Element next;
		public java.lang.Integer referenceId;
		public net.obteren.document.element.Element parent;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementFields()
		{
		}
	}
}
