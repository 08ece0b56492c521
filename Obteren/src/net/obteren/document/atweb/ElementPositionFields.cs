/*
 * Abstract base adding boxed xPos and yPos to ElementFields; being java.lang.Integer, each stays
 * null until set, which is distinct from a zero coordinate.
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
	public abstract class ElementPositionFields : ElementFields
	{
		public java.lang.Integer xPos;
		public java.lang.Integer yPos;
		[LineNumberTable((ushort)3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementPositionFields()
		{
		}
	}
}
